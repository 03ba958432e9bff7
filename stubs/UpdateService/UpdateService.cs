// Stands in for the update web service and its proxy (AppServiceUpdate.peltador.Update.UpdateService):
// no server can be had, so the versions, change notes and files are served from a local folder.
// The folder is the "Url" of the service: the setting AppServiceUpdate_peltador_Update_UpdateService
// of AppServiceUpdate.Properties.Settings, as a web reference's proxy reads its address; a relative
// folder is taken from the program's folder. Layout:
//   <folder>\<program>\<year>\<version>\promeni.txt    change notes of the version (UTF-8)
//   <folder>\<program>\<year>\<version>\failove\...    the files of the version, paths kept
//   <folder>\<program>\<year>\<version>\izpalni.txt    optional: files (one a line) to run after download
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace AppServiceUpdate.peltador.Update
{
    public class UpdateService
    {
        private const string UrlSetting = "AppServiceUpdate_peltador_Update_UpdateService";

        public UpdateService()
        {
            Url = ReadUrlSetting();
        }

        /// <summary>The service's folder.</summary>
        public string Url { get; set; }

        /// <summary>Held as the proxy holds it; the folder needs no network.</summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>Whether the year holds a version newer than staraVer; novaVer is the newest ("" when none), opis the notes of all newer versions.</summary>
        public bool ImaNovaVer(string staraVer, string prog, int godina, string buls, out string novaVer, out string opis)
        {
            string[] opisi, versii;
            bool ima = ImaNovaVer(staraVer, prog, godina, buls, out novaVer, out opisi, out versii);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < versii.Length; i++)
                sb.Append("Версия ").Append(versii[i]).Append("\n").Append(opisi[i]).Append("\n\n");
            opis = sb.ToString();
            return ima;
        }

        /// <summary>As above, with the notes of each newer version apart, oldest first.</summary>
        public bool ImaNovaVer(string staraVer, string prog, int godina, string buls, out string novaVer, out string[] opis, out string[] versii)
        {
            Version stara = new Version(staraVer);
            SortedList<Version, string> novi = new SortedList<Version, string>();
            string dirGodina = Path.Combine(ProgramDir(prog), godina.ToString());
            if (Directory.Exists(dirGodina))
                foreach (string dir in Directory.GetDirectories(dirGodina))
                {
                    Version v;
                    if (Version.TryParse(Path.GetFileName(dir), out v) && v > stara) novi.Add(v, dir);
                }
            versii = new string[novi.Count];
            opis = new string[novi.Count];
            for (int i = 0; i < novi.Count; i++)
            {
                versii[i] = novi.Keys[i].ToString();
                string f = Path.Combine(novi.Values[i], "promeni.txt");
                opis[i] = File.Exists(f) ? File.ReadAllText(f, Encoding.UTF8).Replace("\r\n", "\n").TrimEnd('\n') : "";
            }
            novaVer = novi.Count == 0 ? "" : versii[novi.Count - 1];
            return novi.Count > 0;
        }

        /// <summary>The files of a version, as paths relative to the program's folder; updateIx are the indexes of those to run after download.</summary>
        public string[] FailoveZaVersiq(string prog, string ver, string buls, out int[] updateIx)
        {
            string dir = Path.Combine(VersionDir(prog, ver), "failove");
            List<string> files = new List<string>();
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    files.Add(f.Substring(dir.Length).TrimStart(Path.DirectorySeparatorChar));
            files.Sort(StringComparer.OrdinalIgnoreCase);
            List<int> ix = new List<int>();
            string izpalni = Path.Combine(VersionDir(prog, ver), "izpalni.txt");
            if (File.Exists(izpalni))
                foreach (string line in File.ReadAllLines(izpalni, Encoding.UTF8))
                {
                    int i = files.FindIndex(f => string.Compare(f, line.Trim().Replace('\\', Path.DirectorySeparatorChar), true) == 0);
                    if (i >= 0) ix.Add(i);
                }
            updateIx = ix.ToArray();
            return files.ToArray();
        }

        /// <summary>One file of a version, by the relative path FailoveZaVersiq gave.</summary>
        public byte[] GetFile(string prog, string ver, string file, string buls)
        {
            string dir = Path.GetFullPath(Path.Combine(VersionDir(prog, ver), "failove"));
            string path = Path.GetFullPath(Path.Combine(dir, file.Replace('\\', Path.DirectorySeparatorChar)));
            if (!path.StartsWith(dir + Path.DirectorySeparatorChar) || !File.Exists(path))
                throw new WebException("Файлът '" + file + "' не е намерен за версия " + ver + ".");
            return File.ReadAllBytes(path);
        }

        private string ProgramDir(string prog)
        {
            string root = Url;
            if (string.IsNullOrEmpty(root)) throw new WebException("Няма зададен адрес на услугата за обновяване.");
            if (!Path.IsPathRooted(root)) root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root);
            return Path.Combine(root, prog);
        }

        /// <summary>A version's folder, whatever year it was given under.</summary>
        private string VersionDir(string prog, string ver)
        {
            string dir = ProgramDir(prog);
            if (Directory.Exists(dir))
                foreach (string g in Directory.GetDirectories(dir))
                    if (Directory.Exists(Path.Combine(g, ver))) return Path.Combine(g, ver);
            throw new WebException("Версия " + ver + " на '" + prog + "' не е намерена.");
        }

        /// <summary>The program's setting, read from its Settings object when loaded, else from its .config file.</summary>
        private static string ReadUrlSetting()
        {
            Type t = Type.GetType("AppServiceUpdate.Properties.Settings, AppServiceUpdate", false);
            if (t != null)
            {
                SettingsBase s = t.GetProperty("Default").GetValue(null, null) as SettingsBase;
                if (s != null && s.Properties[UrlSetting] != null) return (string)s[UrlSetting];
            }
            ClientSettingsSection section = ConfigurationManager.GetSection("applicationSettings/AppServiceUpdate.Properties.Settings") as ClientSettingsSection;
            SettingElement e = section == null ? null : section.Settings.Get(UrlSetting);
            return e == null ? null : e.Value.ValueXml.InnerText;
        }
    }
}
