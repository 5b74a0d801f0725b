/*
 * Updates Excel workbooks by rewriting what each defined name starting with CyviRel_ refers to,
 * using vault metadata; the prefix is matched case-insensitively. Both UpdateDocumentMetadata
 * overloads load the source file and pass the workbook to an UpdatePropertiesInExcelWorkbook
 * overload. That overload collects the matching names and, only if there are any, fetches the
 * property values and runs DoUpdate. Formulas are recalculated and the result saved to the
 * destination path only when DoUpdate reports a change; otherwise nothing is written. The settings
 * node is read only for the Excel calculation stack size.
 */
using System;
using System.Collections.Generic;
using MFilesAPI;
using Aspose.Cells;
using CyviRel.Common.Settings;

namespace CyviRel.FileMetadataSync.FileFormats
{
    public class Excel
        : IFileUpdater
    {
        private const string CYVIREL_REFERENCE_PREFIX = "CyviRel_";
        
        /// <summary>
        /// Runs once before the type is first used, so the Aspose license is set before any
        /// workbook is opened.
        /// </summary>
        static Excel()
        {
            License license = new License();
            license.SetLicense("Aspose.Total.lic");
        }

        public Excel() { }

        /// <summary>
        /// Opens the whole workbook only to test for at least one prefixed name; nothing is saved.
        /// </summary>
        public bool ContainsCyviRelProperties(string srcFile)
        {
            Workbook workbook = new Workbook(srcFile);

            if (CollectCyviRelPropertiesInExcelWorkbook(workbook).Count > 0)
                return true;

            return false;
        }

        public bool UpdateDocumentMetadata(EmbeddedMetadataProperties properties, string srcFile, string dstFile, ImmutableNode settings)
        {
            Workbook workbook = new Workbook(srcFile);
            
            bool updated = UpdatePropertiesInExcelWorkbook(properties, workbook);
            if (updated)
            {
                PropagateChangesAndSaveWorkbook(workbook, dstFile, settings);
            }
            return updated;
        }

        public bool UpdateDocumentMetadata(Vault vault, ObjVer objver, string srcFile, string dstFile, ImmutableNode settings)
        {
            Workbook workbook = new Workbook(srcFile);

            bool updated = UpdatePropertiesInExcelWorkbook(vault, objver, workbook);
            if (updated)
            {
                PropagateChangesAndSaveWorkbook(workbook, dstFile, settings);
            }
            return updated;
        }

        /// <summary>
        /// Reads CalculationStackSize from the Excel child of the settings and defaults to 30. A
        /// value outside 1..Int32.MaxValue, such as 0 or -5, is ignored and the workbook keeps its
        /// own stack size. The guard also keeps the cast to int from wrapping on very large values.
        /// </summary>
        void PropagateChangesAndSaveWorkbook(Workbook workbook, string dstFile, ImmutableNode settings)
        {
            long calcStackSize = 30;
            calcStackSize = ((SettingsNode) ((SettingsNode) settings).GetNode("Excel")).GetValue<long>("CalculationStackSize", calcStackSize);
           
            // It is possible for a settings mishap to break this and then get all documents to be failed with CFE, so we control this.
            if (calcStackSize > 0 && calcStackSize <= Int32.MaxValue)
            {
	           workbook.Settings.CalcStackSize = (int)calcStackSize;
            }

            // Formulas that use the rewritten names are recalculated here, so the saved file holds
            // results for the new values. Recalculation on open is switched off before the save.
            workbook.CalculateFormula();
            workbook.Settings.ReCalculateOnOpen = false;
            workbook.Save(dstFile);
        }

        /// <summary>
        /// A fixed list. FileMetadataUpdater keys its dispatch table on these lowercase strings, so
        /// they must match the output of its GetExtension.
        /// </summary>
        IEnumerable<string> IFileUpdater.GetSupportedExtensions()
        {
            return new[] { ".xls", ".xlt",".xlsx", ".xlsm", ".xlsb",  ".xltx", ".xltm" };
        }

        /// <summary>
        /// Asks the vault for Excel-format metadata only when the workbook has at least one
        /// prefixed name, which avoids a server call for workbooks that have none. The finally
        /// block releases only the COM objects obtained here; the vault and ObjVer stay with the
        /// caller.
        /// </summary>
        public static bool UpdatePropertiesInExcelWorkbook(Vault vault, ObjVer objver, Workbook workbook)
        {
            NamedValues properties = null;
            bool updated = false;
            VaultObjectPropertyOperations ops = null;
            try
            {
                List<string> propertyNames = CollectCyviRelPropertiesInExcelWorkbook(workbook);
                if (propertyNames.Count > 0)
                {
                    ops = vault.ObjectPropertyOperations;
                    properties = ops.GetPropertiesForMetadataSync(objver, MFMetadataSyncFormat.MFMetadataSyncFormatExcel);
                    updated = DoUpdate(workbook, propertyNames, properties);
                }
                return updated;
            }
            finally
            {
                if (properties != null && System.Runtime.InteropServices.Marshal.IsComObject(properties))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(properties);

                if (ops != null && System.Runtime.InteropServices.Marshal.IsComObject(ops))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ops);
            }
        }

		/// <summary>
		/// Same flow as the vault overload, but the values come from an EmbeddedMetadataProperties
		/// that was already fetched. Only the NamedValues taken from it is released.
		/// </summary>
		public static bool UpdatePropertiesInExcelWorkbook(EmbeddedMetadataProperties properties, Workbook workbook)
        {
            NamedValues nv = null;
            bool updated = false;
            try
            {
                List<string> propertyNames = CollectCyviRelPropertiesInExcelWorkbook(workbook);
                if (propertyNames.Count > 0)
                {
                    nv = properties.GetPropertiesForEmbeddedMetadataUpdate(MFMetadataSyncFormat.MFMetadataSyncFormatExcel);
                    updated = DoUpdate(workbook, propertyNames, nv);
                }

                return updated;
            }
            finally
            {
                if (nv != null && System.Runtime.InteropServices.Marshal.IsComObject(nv))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(nv);
            }
        }

        /// <summary>
        /// Each prefixed name gets the string form of the matching property as its RefersTo; a name
        /// with no property gets the formula =#NAME? instead. A name is written only when its text
        /// differs, so the result is true only if at least one name actually changed. That result
        /// decides whether the workbook is recalculated and saved.
        /// </summary>
        private static bool DoUpdate(Workbook workbook, List<string> propertyNames, NamedValues availableProperties)
        {
            bool updated = false;
            foreach (string propName in propertyNames)
            {
                Name name = workbook.Worksheets.Names[propName];
                if (name != null)
                {
                    string value = "=#NAME?";
                    
                    if (availableProperties.Contains(propName))
                    {
                        value = availableProperties[propName].ToString();
                    }

                    if (value != name.RefersTo)
                    {
                        name.RefersTo = value;
                        updated = true;
                    }
                }
            }
            return updated;
        }

        /// <summary>
        /// Returns true only for the Microsoft Excel formats listed in the switch; any other
        /// format, for example Csv, gives false.
        /// </summary>
        public static bool IsMicrosoftExcelFormat(FileFormatType format)
        {
            bool isMsExcel = false;
            switch (format)
            {
                case FileFormatType.Excel97To2003:
                case FileFormatType.Xlsx:
                case FileFormatType.Xlsm:
                case FileFormatType.Xltx:
                case FileFormatType.Xltm:
                case FileFormatType.SpreadsheetML:
                case FileFormatType.Xlsb:
                case FileFormatType.Excel95:
                case FileFormatType.Excel4:
                case FileFormatType.Excel3:
                case FileFormatType.Excel2:
                    isMsExcel = true;
                    break;
                default:
                    isMsExcel = false;
                    break;
            }
            return isMsExcel;
        }

        /// <summary>
        /// Returns the name texts in collection order; an empty list means the workbook has nothing
        /// to sync.
        /// </summary>
        private static List<string> CollectCyviRelPropertiesInExcelWorkbook(Workbook workbook)
        {
            List<string> sl = new List<string>();
            foreach (Name name in workbook.Worksheets.Names)
            {
                if (name.Text.StartsWith(CYVIREL_REFERENCE_PREFIX, StringComparison.InvariantCultureIgnoreCase))
                {
                    sl.Add(name.Text);
                }
            }
            return sl;
        }
    }
}
