namespace AppServiceUpdate.Properties {
    using System.Configuration;

    /// <summary>
    /// The updater's settings, kept in AppServiceUpdate.exe.config (user values in the user's
    /// config). The proxy is off by default; proxyPass holds the password encoded with
    /// SecurityLib's EncodeTripleDES (key "PROXY_PASSWORD_KEY", the proxy address as IV).
    /// AppServiceUpdate_peltador_Update_UpdateService is the update service's address.
    /// </summary>
    [SettingsProvider(typeof(SettingsFileProvider))]
    internal sealed partial class Settings : ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get { return defaultInstance; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool izpolzvaProxy {
            get { return ((bool)(this["izpolzvaProxy"])); }
            set { this["izpolzvaProxy"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string proxyAddress {
            get { return ((string)(this["proxyAddress"])); }
            set { this["proxyAddress"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string proxyUser {
            get { return ((string)(this["proxyUser"])); }
            set { this["proxyUser"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string proxyPass {
            get { return ((string)(this["proxyPass"])); }
            set { this["proxyPass"] = value; }
        }

        [ApplicationScopedSetting()]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("updates")]
        public string AppServiceUpdate_peltador_Update_UpdateService {
            get { return ((string)(this["AppServiceUpdate_peltador_Update_UpdateService"])); }
        }
    }
}
