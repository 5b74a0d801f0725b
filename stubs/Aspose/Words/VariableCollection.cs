// Stand-in for Aspose.Words (paid licence, not used): the document variables (w:docVars in the settings part).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class VariableCollection : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly WordprocessingDocument package;

        internal VariableCollection(WordprocessingDocument package)
        {
            this.package = package;
        }

        private IEnumerable<DocumentVariable> Items =>
            this.package.MainDocumentPart?.DocumentSettingsPart?.Settings?.GetFirstChild<DocumentVariables>()?.Elements<DocumentVariable>()
            ?? Enumerable.Empty<DocumentVariable>();

        /// <summary>The value of a variable, or null if the document has none of that name.</summary>
        public string this[string name]
        {
            get { return this.Items.FirstOrDefault(v => v.Name?.Value == name)?.Val?.Value; }
            set
            {
                DocumentVariable variable = this.Items.FirstOrDefault(v => v.Name?.Value == name);
                if (variable == null)
                {
                    Settings settings = this.package.MainDocumentPart.DocumentSettingsPart.Settings;
                    DocumentVariables variables = settings.GetFirstChild<DocumentVariables>() ?? settings.AppendChild(new DocumentVariables());
                    variable = variables.AppendChild(new DocumentVariable { Name = name });
                }
                variable.Val = value;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() =>
            this.Items.Select(v => new KeyValuePair<string, string>(v.Name?.Value, v.Val?.Value)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
