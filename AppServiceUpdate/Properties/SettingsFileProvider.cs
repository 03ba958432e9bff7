/*
 * Serves as the settings provider for the updater's Settings. Reads take the exe's configuration
 * sections through ConfigurationManager, then let a per-user XML file override the user-scoped
 * values. Writes go only to that per-user file. Both paths open the file through LoadUserConfig,
 * which returns a skeleton document when the file is absent, so the first Save creates the file
 * and its folder.
 */
namespace AppServiceUpdate.Properties {
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Keeps the settings as the default provider does: application-scoped values and the user
    /// defaults in AppServiceUpdate.exe.config, the user's values in a user.config in the user's
    /// local application data ("AppServiceUpdate" folder). Mono's LocalFileSettingsProvider
    /// writes an empty userSettings section on Save, so the proxy settings would not be kept.
    /// </summary>
    internal class SettingsFileProvider : SettingsProvider {
        /// <summary>
        /// Name of the section under applicationSettings and userSettings; it must match the
        /// section name the config files use.
        /// </summary>
        private const string Sekciq = "AppServiceUpdate.Properties.Settings";

        public override string ApplicationName {
            get { return "AppServiceUpdate"; }
            set { }
        }

        public override void Initialize(string name, NameValueCollection config) {
            // ProviderBase.Initialize rejects a null or empty name, so a default one is passed in
            // that case.
            base.Initialize(String.IsNullOrEmpty(name) ? "SettingsFileProvider" : name, config);
        }

        internal static string UserConfigPath {
            get {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppServiceUpdate"), "user.config");
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection) {
            ClientSettingsSection app = ConfigurationManager.GetSection("applicationSettings/" + Sekciq) as ClientSettingsSection;
            ClientSettingsSection usr = ConfigurationManager.GetSection("userSettings/" + Sekciq) as ClientSettingsSection;
            XmlDocument user = LoadUserConfig();
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection) {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                bool userScoped = IsUserScoped(property);
                // User-scoped properties look in the userSettings section, the rest in
                // applicationSettings; a missing section or entry leaves the property's default
                // value in place.
                SettingElement e = userScoped ? (usr == null ? null : usr.Settings.Get(property.Name)) : (app == null ? null : app.Settings.Get(property.Name));
                if (e != null)
                    value.SerializedValue = e.Value.ValueXml.InnerText;
                // Checked after the exe's value, so a value saved in the per-user file wins;
                // application-scoped properties never look there.
                XmlNode saved = userScoped ? user.SelectSingleNode("/configuration/userSettings/" + Sekciq + "/setting[@name='" + property.Name + "']/value") : null;
                if (saved != null)
                    value.SerializedValue = saved.InnerText;
                // Marked clean so that values just read do not count as changes.
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection) {
            XmlDocument user = LoadUserConfig();
            // Finds or builds this section; the skeleton from LoadUserConfig already holds the
            // userSettings group, so a first save adds only the section.
            XmlElement section = (XmlElement)user.SelectSingleNode("/configuration/userSettings/" + Sekciq);
            if (section == null) {
                XmlElement root = user.DocumentElement;
                XmlElement group = (XmlElement)root.SelectSingleNode("userSettings") ?? (XmlElement)root.AppendChild(user.CreateElement("userSettings"));
                section = (XmlElement)group.AppendChild(user.CreateElement(Sekciq));
            }
            foreach (SettingsPropertyValue value in collection) {
                // Application-scoped values, such as the service address, are never written, so
                // they change only in the exe's configuration.
                if (!IsUserScoped(value.Property))
                    continue;
                // A missing entry is created with an empty value element, in the shape the
                // configuration sections use.
                XmlElement setting = (XmlElement)section.SelectSingleNode("setting[@name='" + value.Name + "']");
                if (setting == null) {
                    setting = (XmlElement)section.AppendChild(user.CreateElement("setting"));
                    setting.SetAttribute("name", value.Name);
                    setting.SetAttribute("serializeAs", "String");
                    setting.AppendChild(user.CreateElement("value"));
                }
                object serialized = value.SerializedValue;
                // The old text is cleared first; a null or empty serialized value leaves the
                // element empty, which GetPropertyValues reads back as an empty string.
                setting["value"].RemoveAll();
                if (serialized != null && serialized.ToString() != "")
                    setting["value"].AppendChild(user.CreateTextNode(serialized.ToString()));
                value.IsDirty = false;
            }
            // Every user-scoped value in the collection is written, changed or not.
            // XmlDocument.Save needs the folder to exist, so it is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(UserConfigPath));
            user.Save(UserConfigPath);
        }

        private static bool IsUserScoped(SettingsProperty property) {
            return property.Attributes[typeof(UserScopedSettingAttribute)] != null;
        }

        private static XmlDocument LoadUserConfig() {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(UserConfigPath))
                doc.Load(UserConfigPath);
            else
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><userSettings /></configuration>");
            return doc;
        }
    }
}
