/*
 * Declares three database methods that each take a SqlTransaction and return a bool.
 */
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    public interface OperaciiDB
    {
        bool DobaviDB(SqlTransaction trans);
        bool ObnoviDB(SqlTransaction trans);
        bool IztriiDB(SqlTransaction trans);
    }
}
