using System;
using System.IO;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The content of a file that a connector returns for download; the host reads it in chunks.
	/// </summary>
	public class FileContent : MarshalByRefObject, IDisposable
	{
		private readonly FileContentInfo info;

		public FileContent(FileContentInfo info)
		{
			this.info = info;
		}

		public FileContentInfo GetFileContentInfo()
		{
			return this.info;
		}

		/// <summary>
		/// Reads at most the given number of bytes; an empty buffer and endOfStream tell that the content ended.
		/// </summary>
		public void ReadFromStream(int count, ref byte[] buffer, ref bool endOfStream)
		{
			var chunk = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = this.info.Content.Read(chunk, read, count - read);
				if (n == 0)
				{
					endOfStream = true;
					break;
				}
				read += n;
			}
			if (read < count)
				Array.Resize(ref chunk, read);
			buffer = chunk;
		}

		public void Dispose()
		{
			this.info.Content?.Dispose();
		}
	}
}
