// Stand-in for Aspose.Words (paid licence, not used): DOCPROPERTY and DOCVARIABLE fields of the main document, simple (w:fldSimple) and complex (w:fldChar).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        FieldNone,
        FieldDocProperty,
        FieldDocVariable,
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly Document document;

        internal FieldCollection(Document document)
        {
            this.document = document;
        }

        public IEnumerator<Field> GetEnumerator()
        {
            var fields = new List<Field>();
            foreach (OpenXmlElement e in this.document.Package.MainDocumentPart.Document.Descendants())
            {
                if (e is SimpleField || (e is FieldChar c && c.FieldCharType?.Value == FieldCharValues.Begin))
                    fields.Add(new Field(this.document, e));
            }
            return fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class Node
    {
        private readonly OpenXmlElement element;
        private readonly string text;

        internal Node(OpenXmlElement element, string text = null)
        {
            this.element = element;
            this.text = text;
        }

        public virtual Node NextSibling => this.element?.NextSibling() is OpenXmlElement next ? new Node(next) : null;

        public string GetText() => this.text ?? this.element?.InnerText ?? "";
    }

    /// <summary>The start of a field: the run holding the begin mark; for a simple field, its next sibling carries the field code.</summary>
    public class FieldStart : Node
    {
        private readonly SimpleField simple;

        internal FieldStart(OpenXmlElement element)
            : base(element)
        {
            this.simple = element as SimpleField;
        }

        public override Node NextSibling => this.simple != null ? new Node(null, this.simple.Instruction?.Value) : base.NextSibling;
    }

    public class Field
    {
        private readonly Document document;
        private readonly SimpleField simple;
        private readonly Run beginRun;

        internal Field(Document document, OpenXmlElement mark)
        {
            this.document = document;
            this.simple = mark as SimpleField;
            this.beginRun = mark.Parent as Run;
            this.Start = new FieldStart((OpenXmlElement) this.simple ?? this.beginRun);
        }

        public FieldStart Start { get; }

        public FieldType Type
        {
            get
            {
                switch (this.CodeWords.FirstOrDefault()?.ToUpperInvariant())
                {
                    case "DOCPROPERTY": return FieldType.FieldDocProperty;
                    case "DOCVARIABLE": return FieldType.FieldDocVariable;
                    default: return FieldType.FieldNone;
                }
            }
        }

        /// <summary>Recomputes the result from the document's property or variable and writes it into the result runs.</summary>
        public void Update()
        {
            string name = this.CodeWords.Skip(1).FirstOrDefault()?.Trim('"') ?? "";
            string result;
            if (this.Type == FieldType.FieldDocProperty)
            {
                var property = this.document.CustomDocumentProperties[name];
                result = property != null ? Convert.ToString(property.Value, this.document.FieldCulture) : "Error! Unknown document property name.";
            }
            else if (this.Type == FieldType.FieldDocVariable)
            {
                result = this.document.Variables[name] ?? "Error! No document variable supplied.";
            }
            else
            {
                return;
            }

            if (this.simple != null)
            {
                Run first = this.simple.Elements<Run>().FirstOrDefault();
                this.simple.RemoveAllChildren<Run>();
                this.simple.AppendChild(ResultRun(first, result));
                return;
            }

            // Complex field: begin, code runs, separate, result runs, end (nested fields are skipped by depth).
            int depth = 0;
            Run separate = null, end = null;
            var resultRuns = new List<Run>();
            foreach (Run run in this.beginRun.ElementsAfter().OfType<Run>())
            {
                FieldCharValues? type = run.GetFirstChild<FieldChar>()?.FieldCharType?.Value;
                if (type == FieldCharValues.Begin)
                    depth++;
                else if (type == FieldCharValues.End && depth-- == 0)
                {
                    end = run;
                    break;
                }
                else if (type == FieldCharValues.Separate && depth == 0)
                    separate = run;
                else if (separate != null && depth == 0)
                    resultRuns.Add(run);
            }
            if (end == null)
                return;
            if (separate == null)
            {
                separate = new Run(new FieldChar { FieldCharType = FieldCharValues.Separate });
                end.InsertBeforeSelf(separate);
            }
            Run newResult = ResultRun(resultRuns.FirstOrDefault(), result);
            resultRuns.ForEach(r => r.Remove());
            separate.InsertAfterSelf(newResult);
        }

        private static Run ResultRun(Run template, string text)
        {
            var run = new Run();
            if (template?.RunProperties != null)
                run.AppendChild(template.RunProperties.CloneNode(true));
            run.AppendChild(new Text(text) { Space = SpaceProcessingModeValues.Preserve });
            return run;
        }

        private string[] CodeWords
        {
            get
            {
                string code = this.simple?.Instruction?.Value;
                if (code == null)
                {
                    code = "";
                    foreach (Run run in this.beginRun.ElementsAfter().OfType<Run>())
                    {
                        if (run.GetFirstChild<FieldChar>() != null)
                            break;
                        code += string.Concat(run.Elements<FieldCode>().Select(c => c.Text));
                    }
                }
                return code.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
