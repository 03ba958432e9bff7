/*
 * Declares OperaciiDB's three method names again, each without a transaction argument.
 */
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    public interface OperaciiDB2
    {
        bool DobaviDB();
        bool ObnoviDB();
        bool IztriiDB();
    }
}
