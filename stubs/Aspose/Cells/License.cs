// Stand-in for Aspose.Cells (paid licence, not used): the licence call; the OpenXml-based replacement has no licence to set.
namespace Aspose.Cells
{
    public class License
    {
        /// <summary>Sets nothing: no key is read or made; the replacement's work does not depend on one.</summary>
        public void SetLicense(string licenseName)
        {
        }
    }

    public enum FileFormatType
    {
        Excel97To2003,
        Xlsx,
        Xlsm,
        Xltx,
        Xltm,
        SpreadsheetML,
        Xlsb,
        Excel95,
        Excel4,
        Excel3,
        Excel2,
    }
}
