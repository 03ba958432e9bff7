using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;

namespace Zaplati.Tests.SqlServerLibTests
{
    /// <summary>The SQL Server stand-in started by scripts/test.sh (port and sa password from its variables).</summary>
    public static class SqlStandIn
    {
        public static string Port { get { return Environment.GetEnvironmentVariable("ZAPLATI_SQL_PORT") ?? "1433"; } }
        public static string SaPassword { get { return Environment.GetEnvironmentVariable("ZAPLATI_SA_PASSWORD") ?? "Zaplati2026"; } }
        public static string Server { get { return "127.0.0.1," + Port; } }

        public static string ConnStr(string database)
        {
            return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=sa;Password=" + SaPassword + ";Pooling=false";
        }

        public static SecureString SecurePassword()
        {
            SecureString s = new SecureString();
            foreach (char c in SaPassword) s.AppendChar(c);
            s.MakeReadOnly();
            return s;
        }

        public static void Exec(string database, string sql)
        {
            using (SqlConnection c = new SqlConnection(ConnStr(database)))
            {
                c.Open();
                using (SqlCommand cmd = new SqlCommand(sql, c)) cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string database, string sql)
        {
            using (SqlConnection c = new SqlConnection(ConnStr(database)))
            {
                c.Open();
                using (SqlCommand cmd = new SqlCommand(sql, c)) return cmd.ExecuteScalar();
            }
        }

        /// <summary>A new empty database with a name of its own.</summary>
        public static string NewDatabase(string prefix)
        {
            string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            Exec("master", "create database [" + name + "]");
            return name;
        }

        public static void DropDatabase(string name)
        {
            try { Exec("master", "drop database [" + name + "]"); } catch (Exception) { }
        }
    }

    /// <summary>Runs code that opens modal dialogs (message boxes), noting and closing each one.</summary>
    public static class Dialogs
    {
        public static List<string> Closing(Action action, params Form[] keepOpen)
        {
            List<string> seen = new List<string>();
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>().Concat(keepOpen));
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only this thread's dialogs: tests on other threads keep theirs. A report's
                    // progress window closes itself when its job ends.
                    if (known.Contains(f) || !f.Modal || !f.Visible || f.InvokeRequired || f is Zaplati.ZPClasses.FrmInfoEkran) continue;
                    known.Add(f);
                    seen.Add(f.Text + "\n" + Texts(f));
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>Runs code that shows message boxes, noting each one and answering it with the given button.</summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> seen = new List<string>();
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    seen.Add(f.Text + "\n" + Texts(f));
                    f.DialogResult = answer;
                }
            };
            t.Start();
            try { action(); }
            finally { t.Dispose(); }
            return seen;
        }

        /// <summary>
        /// Mono's file dialogs open in the folder they were last left in, kept in ~/.mono/mwf_config from run to
        /// run; where that folder is gone (a test's, or another clone's), Save only says so in a message box.
        /// The next file dialog opens in the current folder.
        /// </summary>
        public static void ForgetLastFolder()
        {
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("RemoveClassValue")
                .Invoke(null, new object[] { "FileDialog", "LastFolder" });
        }

        // The message of a message box: its controls' texts and its own string fields.
        private static string Texts(Form f)
        {
            List<string> t = new List<string>();
            foreach (Control c in f.Controls) t.Add(c.Text);
            for (Type ty = f.GetType(); ty != typeof(Form); ty = ty.BaseType)
                foreach (FieldInfo fi in ty.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                    if (fi.FieldType == typeof(string)) t.Add((string)fi.GetValue(f));
            return string.Join("\n", t.Where(s => !string.IsNullOrEmpty(s)));
        }
    }
}
