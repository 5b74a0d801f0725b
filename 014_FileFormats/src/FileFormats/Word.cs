/*
 * Updates Word documents by writing vault metadata into custom document properties and document
 * variables whose names start with CyviRel_, matched case-insensitively. An
 * UpdatePropertiesInWordDocument overload first reads the Word options from settings and sets the
 * document's field culture and the thread culture. It then collects the prefixed names and, only
 * if there are any, fetches the values and runs DoUpdate, restoring the thread culture afterwards.
 * When DoUpdate reports a change, the UpdateDocumentMetadata overloads refresh the DOCPROPERTY and
 * DOCVARIABLE fields that mention the prefix, rebuild the page layout and save to the destination
 * path. Otherwise nothing is written.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using Aspose.Words;
using System.Threading;
using CyviRel.Common.Settings;
using System.Globalization;

namespace CyviRel.FileMetadataSync.FileFormats
{
    public class Word
        : IFileUpdater
    {
        public const string CYVIREL_REFERENCE_PREFIX = "CyviRel_";
        
        /// <summary>
        /// Sets the Aspose license once for the type, before any Document is created.
        /// </summary>
        static Word()
        {
            License license = new License();
            license.SetLicense("Aspose.Total.lic");
        }

        public Word() { }

        /// <summary>
        /// Loads the full document only to check for at least one prefixed property or variable;
        /// nothing is saved.
        /// </summary>
        public bool ContainsCyviRelProperties(string srcFile)
        {
            Document doc = new Document(srcFile);

            if (CollectCyviRelPropertiesInWordDocument(doc).Count > 0)
                return true;

            return false;
        }

        public bool UpdateDocumentMetadata(EmbeddedMetadataProperties properties, string srcFile, string dstFile, ImmutableNode settings)
        {
            Document doc = new Document(srcFile);

            bool updated = UpdatePropertiesInWordDocument(properties, doc, settings);
            if (updated)
            {
                // Only fields whose code, read from the node right after the field start, contains
                // CyviRel_ are updated, so their results show the values just written. This
                // Contains test is case-sensitive, unlike the collection step. By this point the
                // thread culture has already been restored, while
                // doc.FieldOptions.PreProcessCulture keeps the configured culture.
                foreach (Aspose.Words.Fields.Field containsField in doc.Range.Fields)
                {
                    if (containsField.Type == Aspose.Words.Fields.FieldType.FieldDocProperty)
                    {
                        if (containsField.Start.NextSibling.GetText().Contains(CYVIREL_REFERENCE_PREFIX))
                        {
                            containsField.Update();
                        }
                    }
                    else if (containsField.Type == Aspose.Words.Fields.FieldType.FieldDocVariable)
                    {
                        if (containsField.Start.NextSibling.GetText().Contains(CYVIREL_REFERENCE_PREFIX))
                        {
                            containsField.Update();
                        }
                    }
                }

                // Runs after the field updates so the layout reflects their new text before the
                // save.
                doc.UpdatePageLayout();
                doc.Save(dstFile);
            }
            return updated;
        }

        /// <summary>
        /// An explicit interface implementation, so this overload can be called only through
        /// IFileUpdater. It repeats the field refresh and save of the other overload, with the
        /// values read through the vault.
        /// </summary>
        bool IFileUpdater.UpdateDocumentMetadata(Vault vault, ObjVer objver, string srcFile, string dstFile, ImmutableNode settings)
        {
            Document doc = new Document(srcFile);

            bool updated = UpdatePropertiesInWordDocument(vault, objver, doc, settings);
            if (updated)
            {
                foreach (Aspose.Words.Fields.Field containsField in doc.Range.Fields)
                {
                    if (containsField.Type == Aspose.Words.Fields.FieldType.FieldDocProperty)
                    {
                        if (containsField.Start.NextSibling.GetText().Contains(CYVIREL_REFERENCE_PREFIX))
                        {
                            containsField.Update();
                        }
                    }
                    else if (containsField.Type == Aspose.Words.Fields.FieldType.FieldDocVariable)
                    {
                        if (containsField.Start.NextSibling.GetText().Contains(CYVIREL_REFERENCE_PREFIX))
                        {
                            containsField.Update();
                        }
                    }
                }

                doc.UpdatePageLayout();
                doc.Save(dstFile);
            }
            return updated;
        }

        /// <summary>
        /// Builds the list from the Aspose LoadFormat enum, filtered by IsMicrosoftWordFormat. A
        /// format for which LoadFormatToExtension throws ArgumentException is skipped rather than
        /// failing the whole list.
        /// </summary>
        IEnumerable<string> IFileUpdater.GetSupportedExtensions()
        {
            IList<string> extensions = new List<string>();
            foreach (LoadFormat format in Enum.GetValues(typeof(LoadFormat)))
            {
                if (IsMicrosoftWordFormat(format))
                {
                    try
                    {
                        extensions.Add(Aspose.Words.FileFormatUtil.LoadFormatToExtension(format));
                    }
                    catch (ArgumentException) { }
                }
            }
            return extensions;
        }

        /// <summary>
        /// Word-specific options, read from the Word child of the settings node.
        /// </summary>
        public class Options
        {
            public bool PreconvertNumbers { get; set; }
            /// <summary>
            /// Defaults to the culture of the thread that creates the Options; it is kept when
            /// FormattingLocale is absent.
            /// </summary>
            public CultureInfo PreconversionCulture { get; set; } = Thread.CurrentThread.CurrentCulture;

            /// <summary>
            /// FormattingLocale is applied only when present, and CreateSpecificCulture turns a
            /// neutral name such as de into de-DE. PreconvertNumbers defaults to false.
            /// </summary>
            public void ReadFromSettings(ImmutableNode wordSettings)    
            {
                if (((SettingsNode) wordSettings).HasValue("FormattingLocale"))
                {
                    PreconversionCulture = CultureInfo.CreateSpecificCulture(((SettingsNode) wordSettings).GetValue<string>("FormattingLocale", "" ));
                }
                PreconvertNumbers = ((SettingsNode) wordSettings).GetValue<bool>("PreconvertNumbers", false);
            }
        }
       
        /// <summary>
        /// Classifies by the integer value of the enum. Values 10 to 12 and 20 to 24 inclusive,
        /// plus WordML, count as Word formats; any other value, such as 13 or 19, does not.
        /// </summary>
        public static bool IsMicrosoftWordFormat(LoadFormat format)
        {
            bool isMs = false;
            
            if ((10 <= (int)format && 12 >= (int)format)  
                || (20 <= (int)format && 24 >= (int)format) 
                || LoadFormat.WordML == format )
                 
            {
                 isMs  = true;
            }
            else
            {
                isMs = false;
            }

            return isMs;
        }

        /// <summary>
        /// Settings must contain a Word node. The thread culture is switched to
        /// PreconversionCulture for the update and restored in finally, even if a call throws. The
        /// NamedValues and property operations obtained here are also released there; the vault and
        /// ObjVer belong to the caller.
        /// </summary>
        public static bool UpdatePropertiesInWordDocument(Vault vault, ObjVer objver, Document doc, ImmutableNode settings)
        {
            CultureInfo originalThreadCulture = Thread.CurrentThread.CurrentCulture;
            
            NamedValues properties = null;
            bool updated = false;
            VaultObjectPropertyOperations ops = null;
            try
            {
                Options options = new Options();
                options.ReadFromSettings(((SettingsNode) settings).GetNode("Word"));

                doc.FieldOptions.PreProcessCulture = options.PreconversionCulture;
                Thread.CurrentThread.CurrentCulture = options.PreconversionCulture;

                List<string> propertyNames = CollectCyviRelPropertiesInWordDocument(doc);
                if (propertyNames.Count > 0)
                {
                    ops = vault.ObjectPropertyOperations;
                    properties = ops.GetPropertiesForMetadataSync(objver, MFMetadataSyncFormat.MFMetadataSyncFormatWord);
                    updated = DoUpdate(doc, propertyNames, properties, options);
                }
                return updated;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = originalThreadCulture;
                if (properties != null && System.Runtime.InteropServices.Marshal.IsComObject(properties))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(properties);

                if (ops != null && System.Runtime.InteropServices.Marshal.IsComObject(ops))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ops);
            }
        }

		/// <summary>
		/// Same flow as the vault overload, with the values taken from an
		/// EmbeddedMetadataProperties that was already fetched; only the NamedValues obtained here
		/// is released.
		/// </summary>
		public static bool UpdatePropertiesInWordDocument(EmbeddedMetadataProperties properties, Document doc, ImmutableNode settings)
        {
            CultureInfo originalThreadCulture = Thread.CurrentThread.CurrentCulture;

            NamedValues nv = null;
            bool updated = false;
            try
            {
                Options options = new Options();
                options.ReadFromSettings(((SettingsNode) settings).GetNode("Word"));

                doc.FieldOptions.PreProcessCulture = options.PreconversionCulture;
                Thread.CurrentThread.CurrentCulture = options.PreconversionCulture;

                List<string> propertyNames = CollectCyviRelPropertiesInWordDocument(doc);
                if (propertyNames.Count > 0)
                {
                    nv = properties.GetPropertiesForEmbeddedMetadataUpdate(MFMetadataSyncFormat.MFMetadataSyncFormatWord);
                    updated = DoUpdate(doc, propertyNames, nv, options);
                }

                return updated;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = originalThreadCulture;
                if (nv != null && System.Runtime.InteropServices.Marshal.IsComObject(nv))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(nv);
            }
        }

        /// <summary>
        /// Converts each value to a form Word accepts, then writes it to the custom property of
        /// that name if one exists, or else to the document variable of that name. Nothing is added
        /// that the document does not already have. Returns true when at least one property or
        /// variable changed.
        /// </summary>
        private static bool DoUpdate(Document doc, List<string> propertyNames, 
            NamedValues availableProperties, Options options)
        {
            bool updated = false;
            foreach (string propName in propertyNames)
            {                
                object value;
                if (availableProperties.Contains(propName))
                {
                    value = availableProperties[propName];
                    Type type = value.GetType();
                    // Somse of the values are decimal computer side. Word doesn't recognise them.
                    if (type == typeof(Decimal))
                    {

                        value = Convert.ChangeType(value, typeof(Double));
                    }
                    // The values must have DateTimeKind set to local to get rendered in the time zone of the server.
                    // Otherwise they will rendere in UTC.
                    else if (type == typeof(DateTime))
                    {
                        value = DateTime.SpecifyKind((DateTime) value, DateTimeKind.Local);
                    }

                }
                // If there is no value ready for this property, the render just ignores it.
                // We want it to be replaced by a default value, therefore using an empty string.
                else
                {
                    value = "";
                }

                // Applies to decimals converted above as well as to doubles. With
                // PreconvertNumbers on and de-DE as the culture, 1234.5 becomes the string 1234,5,
                // so the document stores text rather than a number.
                if (options.PreconvertNumbers && value is double)
                {
                    value = Convert.ToString(value, options.PreconversionCulture);
                }

                // Custom properties compiled into the document are searcheable in the Windows explorer. 
                var property = doc.CustomDocumentProperties[propName];
                // The values are compared with Equals, so a double 5 and a string 5 count as
                // different and the property is rewritten.
                if (property != null && !property.Value.Equals(value)) 
                {
                    property.Value = value;
                    updated = true;
                }
                else if (property == null )
                {
                    // Variables hold strings, so the value is stored through ToString. ToString
                    // formats dates and numbers with the thread culture, which the callers set to
                    // PreconversionCulture.
                    var variable = doc.Variables[propName];
                    if (variable != null && !variable.Equals(value.ToString()))
                    {
                        doc.Variables[propName] = value.ToString();
                        updated = true;
                    }

                }
            }
            return updated;
        }

        /// <summary>
        /// Gathers custom property names first, then variable names. A name used for both appears
        /// twice, and DoUpdate then processes it twice.
        /// </summary>
        private static List<string> CollectCyviRelPropertiesInWordDocument(Document doc)
        {
            List<string> sl = new List<string>();
            foreach (Aspose.Words.Properties.DocumentProperty dp in doc.CustomDocumentProperties)
            {
                if (dp.Name.StartsWith(CYVIREL_REFERENCE_PREFIX, StringComparison.InvariantCultureIgnoreCase))
                {
                    sl.Add(dp.Name);
                }
            }
            foreach (KeyValuePair<string, string> item in doc.Variables)
            {
                string key = item.Key.ToString();
                if (key.StartsWith(CYVIREL_REFERENCE_PREFIX, StringComparison.InvariantCultureIgnoreCase))
                {
                    sl.Add(key);
                }
            }
            return sl;
        }
    }
}
