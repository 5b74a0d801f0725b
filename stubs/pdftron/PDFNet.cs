// Plain stand-in for the PDFTron PDFNet SDK: documents keep their bytes; merging annotations and XOD conversion pass the PDF through unchanged.
using System;
using System.IO;

namespace pdftron
{
	public static class PDFNet
	{
		public static void Initialize()
		{
		}
	}
}

namespace pdftron.SDF
{
	public class SDFDoc
	{
		public enum SaveOptions
		{
			e_incremental = 1,
			e_remove_unused = 2,
			e_hex_strings = 4,
			e_omit_xref = 8,
			e_linearized = 16,
			e_compatibility = 32
		}
	}
}

namespace pdftron.FDF
{
	/// <summary>
	/// A form data document: here the XFDF text it was made from.
	/// </summary>
	public class FDFDoc
	{
		public FDFDoc()
		{
			Xfdf = "";
		}

		public FDFDoc(FDFDoc other)
		{
			Xfdf = other.Xfdf;
		}

		public string Xfdf { get; private set; }

		public static FDFDoc CreateFromXFDF(string fileNameOrXfdf)
		{
			return new FDFDoc { Xfdf = File.Exists(fileNameOrXfdf) ? File.ReadAllText(fileNameOrXfdf) : fileNameOrXfdf };
		}
	}
}

namespace pdftron.PDF
{
	using pdftron.FDF;
	using pdftron.Filters;
	using pdftron.SDF;

	/// <summary>
	/// A PDF document held as its bytes.
	/// </summary>
	public class PDFDoc : IDisposable
	{
		public enum ExtractFlag
		{
			e_forms_only,
			e_annots_only,
			e_both
		}

		public PDFDoc(byte[] buf, int bufSize)
		{
			Data = new byte[bufSize];
			Array.Copy(buf, Data, bufSize);
		}

		internal byte[] Data { get; private set; }

		public bool InitSecurityHandler()
		{
			return true;
		}

		/// <summary>
		/// The renderer is not rebuilt: the annotations are not drawn into the document.
		/// </summary>
		public void FDFMerge(FDFDoc fdfDoc)
		{
		}

		public FDFDoc FDFExtract(ExtractFlag flag)
		{
			return new FDFDoc();
		}

		public void Save(Stream stream, SDFDoc.SaveOptions options)
		{
			stream.Write(Data, 0, Data.Length);
		}

		public void Close()
		{
		}

		public void Dispose()
		{
		}
	}

	public static class Convert
	{
		public class XODOutputOptions
		{
			public void SetOutputThumbnails(bool include)
			{
			}
		}

		/// <summary>
		/// The renderer is not rebuilt: the document comes back as it is.
		/// </summary>
		public static Filter ToXod(PDFDoc doc, XODOutputOptions options)
		{
			return new Filter(doc.Data);
		}
	}
}

namespace pdftron.Filters
{
	public class Filter
	{
		internal Filter(byte[] data)
		{
			Stream = new MemoryStream(data, false);
		}

		internal MemoryStream Stream { get; private set; }
	}

	public class FilterReader
	{
		private readonly Filter filter;

		public FilterReader(Filter filter)
		{
			this.filter = filter;
		}

		public int Read(byte[] buf)
		{
			return filter.Stream.Read(buf, 0, buf.Length);
		}
	}
}
