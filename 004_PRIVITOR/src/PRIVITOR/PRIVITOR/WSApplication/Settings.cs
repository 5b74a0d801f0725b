using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Microsoft.Win32;
using MFilesAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PRIVITOR.Utils;

namespace MivaLia
{
    /// <summary>
    /// The configuration of the web access: system level settings of the site, and the settings of a vault,
    /// read from and saved to the registry, with the vault's client settings (named value storage) over them.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// The named value storage namespace of the vault's client settings.
        /// </summary>
        public const string NVSNamespace = "M-Files.Web.Settings";

        public enum PrintSetting
        {
            NotConfigured,
            Enabled,
            Disabled
        }

        /// <summary>
        /// The system level settings only ("_root").
        /// </summary>
        public Settings()
        {
            Guid = "_root";
            SystemLevel = new SystemLevelSettings();
            SystemLevel.Load(null, null);
            VaultLevel = new VaultLevelSettings();
            Controls = new ControlSettings();
            TaskPane = new TaskPaneSettings();
        }

        /// <summary>
        /// The system level settings and those of the given vault.
        /// </summary>
        public Settings(LogicContext context, string vaultGuid, bool useClientSettings) : this()
        {
            Guid = vaultGuid;
            string root = GetRootConfigPath(context, vaultGuid);
            var nvs = useClientSettings ? GetNVSSettingsForWeb(context, true) : new NVSSettingsForWeb();
            VaultLevel = new VaultLevelSettings { KeyPath = root, _clientSettings = GetJSONSettingsAsDict(nvs.Web, null) };
            VaultLevel.Load(context, vaultGuid, useClientSettings);
            Controls = new ControlSettings { KeyPath = root + @"\Controls" };
            Controls.Load(context, vaultGuid, useClientSettings);
            TaskPane = new TaskPaneSettings { KeyPath = root + @"\TaskPane" };
            TaskPane.Load(context, vaultGuid, useClientSettings);
        }

        /// <summary>
        /// The vault the settings are of, or "_root".
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The section that a save request saves (general, vault, controls or taskpane).
        /// </summary>
        public string SaveValue { get; set; }

        public SystemLevelSettings SystemLevel { get; set; }

        public VaultLevelSettings VaultLevel { get; set; }

        public ControlSettings Controls { get; set; }

        [JsonIgnore]
        public ControlSettings controls
        {
            get { return Controls; }
        }

        public TaskPaneSettings TaskPane { get; set; }

        /// <summary>
        /// The language the user chose for the vault in this session.
        /// </summary>
        [JsonIgnore]
        public short UpdatedVaultLanguage { get; set; }

        /// <summary>
        /// The registry key (under HKEY_LOCAL_MACHINE) of a vault's settings.
        /// </summary>
        public static string GetRootConfigPath(LogicContext context, string vaultGuid)
        {
            return Helper.GetGlobalKey(GetVersion(context)) + @"\Vaults\" + vaultGuid;
        }

        /// <summary>
        /// The vault's client settings as JSON texts from its named value storage.
        /// </summary>
        public static NVSSettingsForWeb GetNVSSettingsForWeb(LogicContext context, bool fromVault)
        {
            var result = new NVSSettingsForWeb();
            if (!fromVault || context == null || context.Vault == null)
                return result;
            var values = context.Vault.NamedValueStorageOperations.GetNamedValues(MFNamedValueType.MFConfigurationValue, NVSNamespace);
            result.Web = values.Contains("Web") ? Convert.ToString(values["Web"]) : "";
            result.Security = values.Contains("Security") ? Convert.ToString(values["Security"]) : "";
            result.Autofill = values.Contains("Autofill") ? Convert.ToString(values["Autofill"]) : "";
            return result;
        }

        /// <summary>
        /// The values of a JSON object, or of one of its members, by name.
        /// </summary>
        public static Dictionary<string, object> GetJSONSettingsAsDict(string json, string section)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(json))
                return result;
            var token = JToken.Parse(json);
            if (section != null)
                token = token[section];
            if (token is JObject obj)
            {
                foreach (var property in obj.Properties())
                    result[property.Name] = property.Value is JValue value ? value.Value : property.Value.ToString(Formatting.None);
            }
            return result;
        }

        public static RegKey GetRegKeyForSave(string keyPath)
        {
            return RegistryHelper.CreateKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, keyPath, RegistryHelper.RegSAM.AllAccess);
        }

        public static bool IsVaultAccessible(LogicContext context, string vaultGuid)
        {
            return new Settings(context, vaultGuid, true).VaultLevel.EnableVaultAccess;
        }

        private static string GetVersion(LogicContext context)
        {
            var application = context != null ? context.Application : HttpContext.Current != null ? HttpContext.Current.Application : null;
            return application != null ? LogicContext.GetMFilesVersion(application) : null;
        }

        /// <summary>
        /// A group of settings whose public properties are values of one registry key.
        /// </summary>
        public abstract class SettingsSection
        {
            [JsonIgnore]
            public Dictionary<string, object> _clientSettings;

            public string KeyPath { get; set; }

            public void SetKeyPath(string keyPath)
            {
                KeyPath = keyPath;
            }

            /// <summary>
            /// Reads the values of the key, then the client settings over them.
            /// </summary>
            public virtual void Load(LogicContext context, string vaultGuid, bool useClientSettings = true)
            {
                var key = KeyPath != null ? RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, KeyPath, RegistryHelper.RegSAM.Read) : null;
                foreach (var property in Values)
                {
                    object value = key != null ? key.GetValue(property.Name) : null;
                    if (useClientSettings && _clientSettings != null && _clientSettings.TryGetValue(property.Name, out object clientValue) && clientValue != null)
                        value = clientValue;
                    if (value != null)
                        property.SetValue(this, ToType(value, property.PropertyType));
                }
                if (key != null)
                    key.Close();
            }

            /// <summary>
            /// Writes the values to the key.
            /// </summary>
            public virtual void Save(RegKey key)
            {
                foreach (var property in Values)
                {
                    object value = property.GetValue(this);
                    if (value is string || value == null)
                        key.SetValue(property.Name, value ?? "", RegistryValueKind.String);
                    else
                        key.SetValue(property.Name, Convert.ToInt32(value), RegistryValueKind.DWord);
                }
                key.Close();
            }

            public virtual Dictionary<string, object> ToDict()
            {
                return Values.ToDictionary(p => p.Name, p => p.GetValue(this));
            }

            private IEnumerable<PropertyInfo> Values
            {
                get
                {
                    return GetType().GetProperties().Where(p => p.CanWrite && p.Name != "KeyPath" &&
                        (p.PropertyType == typeof(string) || p.PropertyType == typeof(bool) || p.PropertyType == typeof(int) || p.PropertyType.IsEnum));
                }
            }

            private static object ToType(object value, Type type)
            {
                if (type == typeof(string))
                    return Convert.ToString(value);
                if (type == typeof(bool))
                    return value is string text && !int.TryParse(text, out _) ? bool.Parse(text) : Convert.ToInt32(value) != 0;
                if (type.IsEnum)
                    return value is string name && !int.TryParse(name, out _) ? Enum.Parse(type, name, true) : Enum.ToObject(type, Convert.ToInt32(value));
                return Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// The settings of the site (the registry key of the site, over the common key of all sites).
        /// </summary>
        public class SystemLevelSettings : SettingsSection
        {
            public string Language { get; set; } = "auto";
            public string UserName { get; set; } = "";
            public string Password { get; set; } = "";
            public string EncryptedPassword { get; set; } = "";
            public bool LoginMode { get; set; }
            public bool ForceMFilesUserLogin { get; set; }
            public string WindowsSSO { get; set; } = "Disabled";
            public string IpRange { get; set; } = "";
            public bool CheckVaultAccess { get; set; }
            public bool MultiServerModeEnabled { get; set; }
            public string VaultDNSConfig { get; set; } = "";
            public string TempPath { get; set; } = "";
            public string WOPISrcDomain { get; set; } = "";
            public PrintSetting PreventPrint { get; set; }
            public bool CanShowCookiePolicy { get; set; } = true;
            public bool ShowChangePassword { get; set; } = true;
            public bool AllowInternalUsersChangePassword { get; set; } = true;
            public bool AllowExternalUsersChangePassword { get; set; } = true;
            public int Iterations { get; set; } = 1000;
            public string SecurityKeyAES { get; set; } = "";
            public string SecurityKeyHMAC { get; set; } = "";

            public override void Load(LogicContext context, string vaultGuid, bool useClientSettings = true)
            {
                if (KeyPath == null)
                {
                    string version = GetVersion(context);
                    string site = HttpContext.Current != null ? Helper.GetSiteSpecificKey(version, HttpContext.Current.Request) : null;
                    KeyPath = Helper.GetGlobalKey(version);
                    base.Load(context, vaultGuid, useClientSettings);
                    KeyPath = site ?? KeyPath;
                }
                base.Load(context, vaultGuid, useClientSettings);
            }
        }

        /// <summary>
        /// The settings of a vault.
        /// </summary>
        public class VaultLevelSettings : SettingsSection
        {
            public bool EnableVaultAccess { get; set; } = true;
            public int LayOut { get; set; }
            public bool ShowTopMenu { get; set; } = true;
            public bool ShowBreadCrumb { get; set; } = true;
            public bool UseUTCDateTime { get; set; }
            public bool EnableApplet { get; set; }
            public bool ShowFileInBrowser { get; set; } = true;
            public bool EnableShare { get; set; }
            public bool AllowSharingLatest { get; set; }
            public int DefaultShareExpireIn { get; set; } = 30;
            public int ExportViewMaxLimit { get; set; }
            public PrintSetting PreventPrint { get; set; }
            public bool WOPIEnabled { get; set; }
            public string WOPIDiscoveryURI { get; set; } = "";
            public string WOPIDiscovery { get; set; } = "";
            public bool UseInternalUrlForWOPI { get; set; }
        }

        /// <summary>
        /// The settings of the listing and search controls of a vault.
        /// </summary>
        public class ControlSettings : SettingsSection
        {
            public bool CanSaveViewSettings { get; set; } = true;
            public bool SaveSearchTerms { get; set; } = true;
            public bool ShowContextMenu { get; set; } = true;
        }

        /// <summary>
        /// The settings of the task pane of a vault.
        /// </summary>
        public class TaskPaneSettings : SettingsSection
        {
            public bool ShowLogout { get; set; } = true;

            /// <summary>
            /// The view and modify commands shown, read from the subkey of the same name (all shown when absent).
            /// </summary>
            public Dictionary<string, bool> ViewAndModifyOptions { get; set; } = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase) { { "OpenFile", true } };

            public override void Load(LogicContext context, string vaultGuid, bool useClientSettings = true)
            {
                base.Load(context, vaultGuid, useClientSettings);
                var key = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, KeyPath + @"\ViewAndModifyOptions", RegistryHelper.RegSAM.Read);
                if (key == null)
                    return;
                using (var subKey = Registry.LocalMachine.OpenSubKey(KeyPath + @"\ViewAndModifyOptions"))
                    foreach (string name in subKey.GetValueNames())
                        ViewAndModifyOptions[name] = Convert.ToInt32(subKey.GetValue(name)) != 0;
                key.Close();
            }

            public override void Save(RegKey key)
            {
                using (var subKey = Registry.LocalMachine.CreateSubKey(key.KeyName + @"\ViewAndModifyOptions"))
                    foreach (var option in ViewAndModifyOptions)
                        subKey.SetValue(option.Key, option.Value ? 1 : 0, RegistryValueKind.DWord);
                base.Save(key);
            }
        }

        /// <summary>
        /// The mobile settings of a vault: PIN, session and data security from the client settings.
        /// </summary>
        public class MobileSettings : SettingsSection
        {
            [JsonIgnore]
            public Dictionary<string, object> _clientSettingsPIN, _clientSettingsSession, _clientSettingsDataSecurity;

            public override Dictionary<string, object> ToDict()
            {
                var result = base.ToDict();
                foreach (var part in new[] { _clientSettingsPIN, _clientSettingsSession, _clientSettingsDataSecurity })
                    if (part != null)
                        foreach (var item in part)
                            result[item.Key] = item.Value;
                return result;
            }
        }

        /// <summary>
        /// The automatic filling of properties of a vault, from the client settings.
        /// </summary>
        public class AutoFillSettings : SettingsSection
        {
            public override Dictionary<string, object> ToDict()
            {
                var result = base.ToDict();
                if (_clientSettings != null)
                    foreach (var item in _clientSettings)
                        result[item.Key] = item.Value;
                return result;
            }
        }

        /// <summary>
        /// The client settings of a vault as JSON texts.
        /// </summary>
        public class NVSSettingsForWeb
        {
            public string Web { get; set; } = "";
            public string Security { get; set; } = "";
            public string Autofill { get; set; } = "";
        }
    }
}
