// Stand-in for Aspose.Words (paid licence, not used): the custom document properties (docProps/custom.xml) with typed values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Aspose.Words.Properties
{
    public class CustomDocumentProperties : IEnumerable<DocumentProperty>
    {
        private readonly WordprocessingDocument package;

        internal CustomDocumentProperties(WordprocessingDocument package)
        {
            this.package = package;
        }

        private IEnumerable<DocumentProperty> Items =>
            (this.package.CustomFilePropertiesPart?.Properties?.Elements<CustomDocumentProperty>()
            ?? Enumerable.Empty<CustomDocumentProperty>()).Select(p => new DocumentProperty(p));

        /// <summary>The property of that name (case-insensitive), or null.</summary>
        public DocumentProperty this[string name] =>
            this.Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<DocumentProperty> GetEnumerator() => this.Items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class DocumentProperty
    {
        private readonly CustomDocumentProperty element;

        internal DocumentProperty(CustomDocumentProperty element)
        {
            this.element = element;
        }

        public string Name => this.element.Name?.Value;

        /// <summary>The value as a CLR object: string, int, double, bool or DateTime (local time).</summary>
        public object Value
        {
            get
            {
                OpenXmlElement vt = this.element.FirstChild;
                string text = vt?.InnerText ?? "";
                switch (vt)
                {
                    case VTInt32 _:
                    case VTInteger _:
                        return int.Parse(text, CultureInfo.InvariantCulture);
                    case VTDouble _:
                    case VTFloat _:
                        return double.Parse(text, CultureInfo.InvariantCulture);
                    case VTBool _:
                        return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                    case VTFileTime _:
                        return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToLocalTime();
                    default:
                        return text;
                }
            }
            set
            {
                OpenXmlElement vt;
                switch (value)
                {
                    case int i:
                        vt = new VTInt32(i.ToString(CultureInfo.InvariantCulture));
                        break;
                    case double d:
                        vt = new VTDouble(d.ToString("R", CultureInfo.InvariantCulture));
                        break;
                    case bool b:
                        vt = new VTBool(b ? "true" : "false");
                        break;
                    case DateTime t:
                        vt = new VTFileTime(t.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
                        break;
                    default:
                        vt = new VTLPWSTR(Convert.ToString(value, CultureInfo.InvariantCulture));
                        break;
                }
                this.element.RemoveAllChildren();
                this.element.AppendChild(vt);
            }
        }
    }
}
