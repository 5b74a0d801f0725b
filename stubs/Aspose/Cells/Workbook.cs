// Stand-in for Aspose.Cells (paid licence, not used): a workbook (.xlsx family) with its defined names, read and written with DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Cells
{
    public class Workbook
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly SpreadsheetDocument package;

        /// <summary>Opens a .xlsx, .xlsm, .xltx or .xltm file; binary Excel files are not supported and throw.</summary>
        public Workbook(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            this.stream.Write(bytes, 0, bytes.Length);
            this.package = SpreadsheetDocument.Open(this.stream, true);
            if (this.package.WorkbookPart?.Workbook == null)
                throw new NotSupportedException("Not an Excel workbook of the Office Open XML family: " + fileName);
            this.Worksheets = new WorksheetCollection(this.package.WorkbookPart.Workbook);
            this.Settings = new WorkbookSettings(this.package.WorkbookPart.Workbook);
        }

        public WorksheetCollection Worksheets { get; }

        public WorkbookSettings Settings { get; }

        /// <summary>
        /// Refreshes the cached value of each cell whose formula is just a defined name whose RefersTo is a constant
        /// (text, number, TRUE/FALSE, DATE(y,m,d) with an optional +TIME(h,m,s), or an error such as #NAME?) or another such name.
        /// There is no general formula engine.
        /// </summary>
        public void CalculateFormula()
        {
            foreach (WorksheetPart part in this.package.WorkbookPart.WorksheetParts)
            {
                foreach (Cell cell in part.Worksheet.Descendants<Cell>().Where(c => c.CellFormula != null))
                {
                    string formula = cell.CellFormula.Text.Trim().TrimStart('=');
                    if (this.Worksheets.Names[formula] != null)
                        this.SetCachedValue(cell, this.Evaluate(formula, 0));
                }
            }
        }

        private string Evaluate(string name, int depth)
        {
            if (depth >= this.Settings.CalcStackSize)
                throw new InvalidOperationException("The calculation stack size is exceeded at the defined name " + name + ".");
            string refersTo = this.Worksheets.Names[name].RefersTo.Substring(1).Trim();
            return this.Worksheets.Names[refersTo] != null ? this.Evaluate(refersTo, depth + 1) : refersTo;
        }

        private void SetCachedValue(Cell cell, string constant)
        {
            if (constant.Length >= 2 && constant.StartsWith("\"") && constant.EndsWith("\""))
            {
                cell.DataType = CellValues.String;
                cell.CellValue = new CellValue(constant.Substring(1, constant.Length - 2).Replace("\"\"", "\""));
            }
            else if (constant.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || constant.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
            {
                cell.DataType = CellValues.Boolean;
                cell.CellValue = new CellValue(constant.Equals("TRUE", StringComparison.OrdinalIgnoreCase) ? "1" : "0");
            }
            else if (double.TryParse(constant, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                cell.DataType = null;
                cell.CellValue = new CellValue(number.ToString("R", CultureInfo.InvariantCulture));
            }
            else if (Regex.Match(constant, @"^DATE\((\d+),(\d+),(\d+)\)(?:\+TIME\((\d+),(\d+),(\d+)\))?$", RegexOptions.IgnoreCase) is Match date && date.Success)
            {
                int[] n = date.Groups.Cast<System.Text.RegularExpressions.Group>().Skip(1).Select(g => g.Success ? int.Parse(g.Value, CultureInfo.InvariantCulture) : 0).ToArray();
                double serial = (new DateTime(n[0], n[1], n[2], n[3], n[4], n[5]) - new DateTime(1899, 12, 30)).TotalDays;
                cell.DataType = null;
                cell.CellValue = new CellValue(serial.ToString("R", CultureInfo.InvariantCulture));
            }
            else if (constant.StartsWith("#"))
            {
                cell.DataType = CellValues.Error;
                cell.CellValue = new CellValue(constant);
            }
        }

        public void Save(string fileName)
        {
            this.package.Save();
            File.WriteAllBytes(fileName, this.stream.ToArray());
        }
    }

    public class WorkbookSettings
    {
        private readonly DocumentFormat.OpenXml.Spreadsheet.Workbook workbook;

        internal WorkbookSettings(DocumentFormat.OpenXml.Spreadsheet.Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>How deep CalculateFormula may follow names that refer to names.</summary>
        public int CalcStackSize { get; set; } = 200;

        /// <summary>Whether Excel recalculates the workbook when it opens it (calcPr fullCalcOnLoad).</summary>
        public bool ReCalculateOnOpen
        {
            get { return this.workbook.CalculationProperties?.FullCalculationOnLoad?.Value ?? false; }
            set
            {
                if (this.workbook.CalculationProperties == null)
                    this.workbook.AddChild(new CalculationProperties());
                this.workbook.CalculationProperties.FullCalculationOnLoad = value;
            }
        }
    }

    public class WorksheetCollection
    {
        internal WorksheetCollection(DocumentFormat.OpenXml.Spreadsheet.Workbook workbook)
        {
            this.Names = new NameCollection(workbook);
        }

        public NameCollection Names { get; }
    }

    public class NameCollection : IEnumerable<Name>
    {
        private readonly DocumentFormat.OpenXml.Spreadsheet.Workbook workbook;

        internal NameCollection(DocumentFormat.OpenXml.Spreadsheet.Workbook workbook)
        {
            this.workbook = workbook;
        }

        private IEnumerable<Name> Items =>
            (this.workbook.DefinedNames?.Elements<DefinedName>() ?? Enumerable.Empty<DefinedName>()).Select(n => new Name(n));

        /// <summary>The defined name of that text (names are case-insensitive), or null.</summary>
        public Name this[string text] => this.Items.FirstOrDefault(n => string.Equals(n.Text, text, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<Name> GetEnumerator() => this.Items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class Name
    {
        private readonly DefinedName element;

        internal Name(DefinedName element)
        {
            this.element = element;
        }

        public string Text => this.element.Name?.Value;

        /// <summary>The formula the name stands for, written with a leading '='.</summary>
        public string RefersTo
        {
            get { return "=" + this.element.Text; }
            set { this.element.Text = value.StartsWith("=") ? value.Substring(1) : value; }
        }
    }
}
