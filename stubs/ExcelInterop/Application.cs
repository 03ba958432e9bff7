// Stands in for Microsoft Excel (Microsoft.Office.Interop.Excel.Application / ApplicationClass):
// no Excel and no COM here. The application only holds its workbooks in memory; Visible,
// ScreenUpdating, DisplayAlerts, UserControl and Quit just hold their value.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks workbooks;

        public Application()
        {
            workbooks = new Workbooks(this);
            SheetsInNewWorkbook = 3;
            ScreenUpdating = true;
            DisplayAlerts = true;
        }

        public Workbooks Workbooks { get { return workbooks; } }

        public Workbook ActiveWorkbook { get { return workbooks.Count == 0 ? null : workbooks[workbooks.Count]; } }

        public int SheetsInNewWorkbook { get; set; }

        public bool Visible { get; set; }

        public bool ScreenUpdating { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool UserControl { get; set; }

        public void Quit()
        {
            workbooks.Close();
        }
    }

    /// <summary>The coclass name the interop assembly gives Application.</summary>
    public class ApplicationClass : Application
    {
    }
}
