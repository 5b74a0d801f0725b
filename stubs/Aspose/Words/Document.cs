// Stand-in for Aspose.Words (paid licence, not used): a Word document (.docx family) read and written with DocumentFormat.OpenXml.
using System;
using System.Globalization;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Fields;
using Aspose.Words.Properties;

namespace Aspose.Words
{
    public class Document
    {
        private readonly MemoryStream stream = new MemoryStream();
        internal readonly WordprocessingDocument Package;

        /// <summary>Opens a .docx, .docm, .dotx or .dotm file; binary Word files are not supported and throw.</summary>
        public Document(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            this.stream.Write(bytes, 0, bytes.Length);
            this.Package = WordprocessingDocument.Open(this.stream, true);
            if (this.Package.MainDocumentPart?.Document == null)
                throw new NotSupportedException("Not a Word document of the Office Open XML family: " + fileName);
            this.Range = new Range(this);
            this.CustomDocumentProperties = new CustomDocumentProperties(this.Package);
            this.Variables = new VariableCollection(this.Package);
        }

        public Range Range { get; }

        public FieldOptions FieldOptions { get; } = new FieldOptions();

        public CustomDocumentProperties CustomDocumentProperties { get; }

        public VariableCollection Variables { get; }

        /// <summary>Page layout belongs to a renderer, which is not rebuilt here: the saved file keeps Word's own layout.</summary>
        public void UpdatePageLayout()
        {
        }

        public void Save(string fileName)
        {
            this.Package.Save();
            File.WriteAllBytes(fileName, this.stream.ToArray());
        }

        internal CultureInfo FieldCulture => this.FieldOptions.PreProcessCulture ?? CultureInfo.CurrentCulture;
    }

    public class FieldOptions
    {
        public CultureInfo PreProcessCulture { get; set; }
    }

    public class Range
    {
        internal Range(Document document)
        {
            this.Fields = new FieldCollection(document);
        }

        public FieldCollection Fields { get; }
    }
}
