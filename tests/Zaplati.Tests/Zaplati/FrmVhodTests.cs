/*
 * Runs the login form against SQL Server databases. Each test first creates companies for one
 * login with the company-creation form. It then fills FrmVhod's server, login and password boxes
 * and calls the form's private loading and login methods by reflection. Databases named
 * ZWinMainDB, or starting with ZWinZP, are dropped both in the constructor and in Dispose. The
 * successful case checks that the company list follows the dostap table and that the session
 * globals are set. The failing cases check that the server's login error reaches the user and the
 * list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DBZaplatiCreate;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// The login form: DBZaplatiCreate makes the companies of a login on the SQL Server stand-in,
    /// then FrmVhod logs in with that login as the program does before it opens MainForm.
    /// </summary>
    public class FrmVhodTests : IDisposable
    {
        /// <summary>
        /// The SQL login the companies are created for and that FrmVhod signs in with.
        /// </summary>
        private const string Login = "zpvhod";
        private const string Parola = "Vhod2026";

        public FrmVhodTests()
        {
            DropCompanyDatabases();
        }

        public void Dispose()
        {
            DropCompanyDatabases();
        }

        /// <summary>
        /// All names are read before any drop, so the reader and its connection are closed when the
        /// drops run.
        /// </summary>
        private static void DropCompanyDatabases()
        {
            List<string> names = new List<string>();
            using (SqlConnection c = new SqlConnection(SqlStandIn.ConnStr("master")))
            {
                c.Open();
                using (SqlCommand cmd = new SqlCommand("select name from sys.databases", c))
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) names.Add(r.GetString(0));
            }
            foreach (string n in names)
                if (n == "ZWinMainDB" || n.StartsWith("ZWinZP"))
                {
                    // single_user with rollback immediate ends other connections to the database,
                    // which would otherwise make the drop fail.
                    SqlStandIn.Exec("master", "alter database [" + n + "] set single_user with rollback immediate");
                    SqlStandIn.Exec("master", "drop database [" + n + "]");
                }
        }

        /// <summary>
        /// Reads a private instance field; for an unknown name GetField returns null and GetValue
        /// then throws, so a renamed control fails the test.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Invokes a private instance method and returns its result, which is null for a void
        /// method; exceptions arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        // A company made the way DBZaplatiCreate makes it for the login.
        private static void NovaFirma(string bulstat, string predpr)
        {
            // Created with the server, login and password, so the new company is tied to the login
            // that FrmVhod later uses.
            FrmDobaviPredpr f = new FrmDobaviPredpr(SqlStandIn.Server, Login, Parola);
            try
            {
                Dialogs.Closing(() => f.Show());
                Field<TextBox>(f, "eBulstat").Text = bulstat;
                Field<TextBox>(f, "eOIDNomer").Text = "22";
                Field<TextBox>(f, "eOidIme").Text = "София-град";
                Field<TextBox>(f, "ePredpr").Text = predpr;
                Field<TextBox>(f, "eParola").Text = Parola;
                Field<DateTimePicker>(f, "dtpRabMesec").Value = new DateTime(2026, 1, 1);
                // The handler receives null as sender; exactly one message must be shown, and it
                // must report the company added.
                List<string> shown = Dialogs.Closing(() => Call(f, "bDobavi_Click", null, EventArgs.Empty));
                Assert.Contains("Предприятието '" + predpr + "' е добавено!", shown.Single());
            }
            finally
            {
                // Disposed in finally so a failed assertion still releases the form.
                f.Dispose();
            }
        }

        /// <summary>
        /// Returns the shown form with its three boxes filled; the caller must dispose it.
        /// </summary>
        private static FrmVhod Forma(string login, string parola)
        {
            FrmVhod f = new FrmVhod();
            Dialogs.Closing(() => f.Show());
            Field<TextBox>(f, "eServer").Text = SqlStandIn.Server;
            Field<TextBox>(f, "eLogin").Text = login;
            Field<TextBox>(f, "eParola").Text = parola;
            return f;
        }

        [Fact]
        public void LoginOffersTheUsersCompaniesAndSetsTheSession()
        {
            NovaFirma("121212121", "Фирма Вход");
            NovaFirma("131313131", "Фирма Друга");
            // The login loses its access to the second company.
            SqlStandIn.Exec("ZWinMainDB", "delete from dostap where predpriqtie = N'Фирма Друга'");

            FrmVhod f = Forma(Login, Parola);
            try
            {
                bool ok = false;
                // ZarediPredpriqtiq returns true and shows no message when the login succeeds.
                Assert.Empty(Dialogs.Closing(() => ok = (bool)Call(f, "ZarediPredpriqtiq")));
                Assert.True(ok);
                ComboBox cb = Field<ComboBox>(f, "cbPredpriqtie");
                // Only the company still listed in dostap for the login is offered, and it is
                // preselected.
                Assert.Equal(new[] { "Фирма Вход" }, cb.Items.Cast<object>().Select(o => o.ToString()).ToArray());
                Assert.Equal(0, cb.SelectedIndex);

                Assert.Empty(Dialogs.Closing(() => Call(f, "Vhod")));

                // Parsing the connection strings checks catalog, user and authentication mode
                // without connecting.
                SqlConnectionStringBuilder predpr = new SqlConnectionStringBuilder(Global.strPredprConn);
                SqlConnectionStringBuilder main = new SqlConnectionStringBuilder(Global.strMainConn);
                // ZWinZP001 is expected because the constructor dropped all earlier company
                // databases.
                Assert.Equal("ZWinZP001", predpr.InitialCatalog);
                Assert.Equal("ZWinMainDB", main.InitialCatalog);
                Assert.Equal(Login, predpr.UserID);
                Assert.False(predpr.IntegratedSecurity);
                Assert.Equal(SqlStandIn.Server, Global.dbServer);
                Assert.Equal(Login, Global.userLogin);
                Assert.Equal("Фирма Вход", Global.predpriqtie);
                // dostap_tip 0: the company's creator is its administrator.
                Assert.True(Global.prava.administrator);
                // No registration key: the demo licence holds no modules.
                Assert.Equal((ZaplatiModuli)0, Global.registraciq.zapModuli);

                // Opening a connection with the session string proves that it reaches the
                // company's database with the login.
                using (SqlConnection c = new SqlConnection(Global.strPredprConn))
                {
                    c.Open();
                    Assert.Equal("Фирма Вход", new SqlCommand("select predpriqtie from bulstat", c).ExecuteScalar());
                }
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void WrongPasswordAndEmptyLoginAreRefusedWithTheServersMessage()
        {
            NovaFirma("121212121", "Фирма Вход");

            // Two refusals: a wrong password for the real login, and an empty login with the right
            // password.
            foreach (string[] vhod in new[] { new[] { Login, "Greshna1" }, new[] { "", Parola } })
            {
                FrmVhod f = Forma(vhod[0], vhod[1]);
                try
                {
                    // Starts as true, so the assertion shows that the method really returned
                    // false.
                    bool ok = true;
                    List<string> shown = Dialogs.Closing(() => ok = (bool)Call(f, "ZarediPredpriqtiq"));
                    Assert.False(ok);
                    // The server's message names the login in quotes; in the second case the
                    // quotes are empty.
                    Assert.Contains("Login failed for user '" + vhod[0] + "'", shown.Single());
                    Assert.Empty(Field<ComboBox>(f, "cbPredpriqtie").Items);
                }
                finally
                {
                    f.Dispose();
                }
            }
        }
    }
}
