using System;
using System.Configuration;
using System.IO;

namespace Zaplati.ZPGlobal
{
    /// <summary>
    /// Секция от потребителския конфигурационен файл с настройките на една форма (ключ - стойност).
    /// </summary>
    public class NastroikiSection : ConfigurationSection
    {
        [ConfigurationProperty("stoinosti", IsDefaultCollection = false)]
        public KeyValueConfigurationCollection Stoinosti
        {
            get { return (KeyValueConfigurationCollection)base["stoinosti"]; }
        }
    }

    /// <summary>
    /// Основа на настройките, които формите помнят между две отваряния. Наследникът задава името на
    /// секцията (SetSectionName), чете стойностите (ZarediNastroiki; config е null, ако няма
    /// записани) и ги записва (ZapazvaneNastroiki). Секцията стои в конфигурацията на потребителя
    /// (Global.usrSettings).
    /// </summary>
    public abstract class Nastroiki
    {
        protected string sectionName;
        protected NastroikiSection config;
        private string sSuffix;

        protected Nastroiki()
            : this("")
        {
        }

        /// <param name="suffix">добавя се към името на секцията (напр. една секция за всяка банка)</param>
        protected Nastroiki(string suffix)
        {
            // Името на секцията е име на XML елемент: всеки друг знак освен буква, цифра, '-' и
            // '_' става '_'.
            sSuffix = "";
            foreach (char c in suffix ?? "")
                sSuffix += (Char.IsLetterOrDigit(c) || c == '-' || c == '_') ? c : '_';
            SetSectionName();
            config = Global.usrSettings.configuration.GetSection(ImeSekciq) as NastroikiSection;
            ZarediNastroiki();
        }

        private string ImeSekciq
        {
            get { return sectionName + sSuffix; }
        }

        protected abstract void SetSectionName();
        protected abstract void ZarediNastroiki();
        protected abstract void ZapazvaneNastroiki();

        /// <summary>
        /// Записва настройките в конфигурацията на потребителя; секцията се създава при първия запис.
        /// </summary>
        public void Zapazvane()
        {
            Configuration cfg = Global.usrSettings.configuration;
            if (config == null)
            {
                config = new NastroikiSection();
                cfg.Sections.Add(ImeSekciq, config);
            }
            ZapazvaneNastroiki();
            // Full: при Modified Mono изпуска от файла прочетените, но непроменени секции.
            cfg.Save(ConfigurationSaveMode.Full);
        }
    }

    /// <summary>
    /// Настройки на програмата (раздел appSettings на ZaplatiApp.config до програмата; не в
    /// Zaplati.exe.config, защото записът на конфигурация изпуска елементите, които System.Configuration
    /// не познава, например dllmap на Mono).
    /// </summary>
    public class ZPAppSettings
    {
        public enum AppOpcii
        {
            ZapazvaneIstoriq,
            Dokumenti_ne_se_zapisvat_v_Dnevnik,
            Годишна_номерация_в_Дневник_за_НОИ,
            Триене_на_отсъствие_НЕ_трие_запис_в_Дневник,
            Перо_безкасово_плащане_НЕ_се_трие_от_уволнени
        }

        private Configuration cfg;

        public ZPAppSettings()
            : this(Path.Combine(Path.GetDirectoryName(typeof(ZPAppSettings).Assembly.Location), "ZaplatiApp.config"))
        {
        }

        public ZPAppSettings(string configFile)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = configFile;
            cfg = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            // Ключовете, които се четат без проверка за null, трябва да ги има.
            bool bNovi = false;
            bNovi |= Podrazbirane("NoiEncoding", "ANSI");
            bNovi |= Podrazbirane("ParalelnoIzch", "False");
            bNovi |= Podrazbirane("BroiNishki", "1");
            if (bNovi)
            {
                try { cfg.Save(ConfigurationSaveMode.Modified); }
                catch (ConfigurationErrorsException) { }
            }
        }

        private bool Podrazbirane(string kluch, string stoinost)
        {
            if (cfg.AppSettings.Settings[kluch] != null) return false;
            cfg.AppSettings.Settings.Add(kluch, stoinost);
            return true;
        }

        private string Chete(string kluch, string podrazbirane)
        {
            KeyValueConfigurationElement e = cfg.AppSettings.Settings[kluch];
            return e == null ? podrazbirane : e.Value;
        }

        private void Zapisva(string kluch, string stoinost)
        {
            if (cfg.AppSettings.Settings[kluch] == null)
                cfg.AppSettings.Settings.Add(kluch, stoinost);
            else
                cfg.AppSettings.Settings[kluch].Value = stoinost;
            cfg.Save(ConfigurationSaveMode.Modified);
        }

        public Configuration configuration
        {
            get { return cfg; }
        }

        public string currentPrinter
        {
            get { return Chete("currentPrinter", "no"); }
            set { Zapisva("currentPrinter", value); }
        }

        /// <summary>
        /// 0 - уволнените не се показват в списъците; по-голямо от 0 - показват се.
        /// </summary>
        public int pokajiUvolneni
        {
            get
            {
                int i;
                return int.TryParse(Chete("pokajiUvolneni", "0"), out i) ? i : 0;
            }
            set { Zapisva("pokajiUvolneni", value.ToString()); }
        }

        public string dbServer
        {
            get { return Chete("dbServer", "localhost\\SQLEXPRESS"); }
            set { Zapisva("dbServer", value); }
        }
    }

    /// <summary>
    /// Настройки на потребителя (свой конфигурационен файл за всеки потребител); тук стоят и
    /// секциите на Nastroiki.
    /// </summary>
    public class ZPUsrSettings
    {
        private Configuration cfg;

        /// <param name="bObshti">true - общите настройки за всички потребители</param>
        /// <param name="login">потребител, чиито настройки се отварят</param>
        public ZPUsrSettings(bool bObshti, string login)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zaplati");
            Directory.CreateDirectory(dir);
            string ime = bObshti || String.IsNullOrEmpty(login) ? "Obshti" : login;
            foreach (char c in Path.GetInvalidFileNameChars())
                ime = ime.Replace(c, '_');

            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(dir, ime + ".usr.config");
            cfg = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        public Configuration configuration
        {
            get { return cfg; }
        }

        private string Chete(string kluch, string podrazbirane)
        {
            KeyValueConfigurationElement e = cfg.AppSettings.Settings[kluch];
            return e == null ? podrazbirane : e.Value;
        }

        private int CheteInt(string kluch, int podrazbirane)
        {
            int i;
            return int.TryParse(Chete(kluch, ""), out i) ? i : podrazbirane;
        }

        private void Zapisva(string kluch, string stoinost)
        {
            if (cfg.AppSettings.Settings[kluch] == null)
                cfg.AppSettings.Settings.Add(kluch, stoinost);
            else
                cfg.AppSettings.Settings[kluch].Value = stoinost;
            cfg.Save(ConfigurationSaveMode.Full);
        }

        public string docFont
        {
            get { return Chete("docFont", "Courier New"); }
            set { Zapisva("docFont", value); }
        }

        public int docFontSize
        {
            get { return CheteInt("docFontSize", 10); }
            set { Zapisva("docFontSize", value.ToString()); }
        }

        /// <summary>
        /// true - пейзаж
        /// </summary>
        public bool pageOrientation
        {
            get { return Chete("pageOrientation", "False") == true.ToString(); }
            set { Zapisva("pageOrientation", value.ToString()); }
        }

        /// <summary>
        /// Полетата на страницата в милиметри.
        /// </summary>
        public int pageLeftMargin
        {
            get { return CheteInt("pageLeftMargin", 10); }
            set { Zapisva("pageLeftMargin", value.ToString()); }
        }

        public int pageRightMargin
        {
            get { return CheteInt("pageRightMargin", 10); }
            set { Zapisva("pageRightMargin", value.ToString()); }
        }

        public int pageTopMargin
        {
            get { return CheteInt("pageTopMargin", 10); }
            set { Zapisva("pageTopMargin", value.ToString()); }
        }

        public int pageBottomMargin
        {
            get { return CheteInt("pageBottomMargin", 10); }
            set { Zapisva("pageBottomMargin", value.ToString()); }
        }

        public RejimSpravki rejimSpravki
        {
            get { return (RejimSpravki)CheteInt("rejimSpravki", 0); }
            set { Zapisva("rejimSpravki", ((int)value).ToString()); }
        }

        /// <summary>
        /// Подреждане в търсенето: 0 - по служебен номер, 1 и 2 - другите подреждания на FrmTyrsene.
        /// </summary>
        public int tyrsenePodrejdane
        {
            get { return CheteInt("tyrsenePodrejdane", 0); }
            set { Zapisva("tyrsenePodrejdane", value.ToString()); }
        }
    }
}
