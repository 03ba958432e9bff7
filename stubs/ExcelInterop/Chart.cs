// Stands in for Excel's Chart and the enumerations the project names
// (Microsoft.Office.Interop.Excel): no Excel here.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A chart sheet; nothing in the project draws one, it is only named.</summary>
    public class Chart
    {
        public string Name { get; set; }
    }

    public enum XlSheetType
    {
        xlChart = -4109,
        xlDialogSheet = -4116,
        xlExcel4IntlMacroSheet = 4,
        xlExcel4MacroSheet = 3,
        xlWorksheet = -4167
    }

    public enum XlPlatform
    {
        xlMacintosh = 1,
        xlWindows = 2,
        xlMSDOS = 3
    }
}
