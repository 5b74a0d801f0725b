// Word and Excel files made and read back with OpenXml for the tests, and an object in the stand-in vault.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using MFilesAPI;
using W = DocumentFormat.OpenXml.Wordprocessing;
using S = DocumentFormat.OpenXml.Spreadsheet;

static class Fixtures
{
    public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "filesync-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    public static string NewPath(string extension) => Path.Combine(Folder, Guid.NewGuid().ToString("N") + extension);

    // A .docx with a text custom property shown by a complex DOCPROPERTY field and a document variable shown by a simple DOCVARIABLE field.
    public static string Docx(string property, string propertyValue, string variable, string variableValue)
    {
        string path = NewPath(".docx");
        using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
        {
            var main = doc.AddMainDocumentPart();
            main.Document = new W.Document(new W.Body(
                new W.Paragraph(
                    new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }),
                    new W.Run(new W.FieldCode(" DOCPROPERTY " + property + " \\* MERGEFORMAT ")),
                    new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }),
                    new W.Run(new W.Text(propertyValue)),
                    new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End })),
                new W.Paragraph(new W.SimpleField(new W.Run(new W.Text(variableValue))) { Instruction = " DOCVARIABLE " + variable + " " })));
            main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings(
                new W.DocumentVariables(new W.DocumentVariable { Name = variable, Val = variableValue }));
            doc.AddCustomFilePropertiesPart().Properties = new Properties(new CustomDocumentProperty(new VTLPWSTR(propertyValue))
                { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = property });
        }
        return path;
    }

    // A .xlsx whose cell A1 shows a defined name by the formula =name.
    public static string Xlsx(string name, string refersTo)
    {
        string path = NewPath(".xlsx");
        using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
        {
            var wb = doc.AddWorkbookPart();
            var sheet = wb.AddNewPart<WorksheetPart>();
            sheet.Worksheet = new S.Worksheet(new S.SheetData(new S.Row(
                new S.Cell(new S.CellFormula(name), new S.CellValue("")) { CellReference = "A1" }) { RowIndex = 1 }));
            wb.Workbook = new S.Workbook(
                new S.Sheets(new S.Sheet { Name = "Sheet1", SheetId = 1, Id = wb.GetIdOfPart(sheet) }),
                new S.DefinedNames(new S.DefinedName(refersTo) { Name = name }));
        }
        return path;
    }

    // The custom property as "<vt type>:<text>", the document variable and the text of the body (the field results).
    public static (string Property, string Variable, string Body) ReadDocx(string path, string property, string variable)
    {
        using (var doc = WordprocessingDocument.Open(path, false))
        {
            var p = doc.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().Single(x => x.Name == property).FirstChild;
            var v = doc.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single(x => x.Name == variable);
            return (p.LocalName + ":" + p.InnerText, v.Val.Value, string.Join("|", doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>()
                .Select(para => string.Concat(para.Descendants<W.Text>().Select(t => t.Text)))));
        }
    }

    // The defined name's formula text and cell A1's cached value as "<type>:<value>".
    public static (string Name, string A1) ReadXlsx(string path, string name)
    {
        using (var doc = SpreadsheetDocument.Open(path, false))
        {
            var cell = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Cell>().Single();
            return (doc.WorkbookPart.Workbook.DefinedNames.Elements<S.DefinedName>().Single(n => n.Name == name).Text,
                (cell.DataType?.InnerText ?? "n") + ":" + cell.CellValue?.Text);
        }
    }
}

// A contract object made in the stand-in vault: title, customer "ACME Corporation" (1001) and amount 1234.5 (1004).
static class TestVault
{
    public static readonly Vault Vault;
    public static readonly ObjVer Contract;
    public static readonly string Title = "Contract " + Guid.NewGuid().ToString("N").Substring(0, 8);

    static TestVault()
    {
        Vault = new MFilesServerApplication().LogInAsUserToVaultEx("{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}", null, MFAuthType.MFAuthTypeSpecificMFilesUser, "admin", "admin", "");
        var props = new PropertyValues();
        props.Add(-1, Property(100, MFDataType.MFDatatypeLookup, 1));
        props.Add(-1, Property(0, MFDataType.MFDatatypeText, Title));
        props.Add(-1, Property(1001, MFDataType.MFDatatypeLookup, 1));
        props.Add(-1, Property(1004, MFDataType.MFDatatypeFloating, 1234.5));
        Contract = Vault.ObjectOperations.CreateNewObjectEx(0, props, null, false, true, null).ObjVer;
    }

    static PropertyValue Property(int id, MFDataType type, object value)
    {
        var pv = new PropertyValue { PropertyDef = id };
        pv.TypedValue.SetValue(type, value);
        return pv;
    }

    public static string Configuration
    {
        get { return (string)Vault.NamedValueStorageOperations.GetNamedValues(MFNamedValueType.MFConfigurationValue, "M-Files.Settings")["configuration"]; }
        set
        {
            var values = new NamedValues();
            values["configuration"] = value;
            Vault.NamedValueStorageOperations.SetNamedValues(MFNamedValueType.MFConfigurationValue, "M-Files.Settings", values);
        }
    }
}
