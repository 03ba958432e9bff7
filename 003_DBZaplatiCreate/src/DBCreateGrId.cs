namespace DBZaplatiCreate
{
    /// <summary>
    /// Named by Zaplati's MainForm.4.cs in "using static DBZaplatiCreate.DBCreateGrId;". No member
    /// of it is used there, so it holds none.
    /// </summary>
    public static class DBCreateGrId
    {
    }
}
