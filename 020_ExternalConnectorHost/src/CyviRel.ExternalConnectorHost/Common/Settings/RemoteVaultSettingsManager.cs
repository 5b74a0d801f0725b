/*
 * Reads settings stored as named values in an M-Files vault and passes each group's text to
 * SetSettingsIntoCache. A static table maps each SettingsGroup to the named-value type, namespace
 * and key where its text is stored, and both loading methods look groups up there. The full load
 * walks every table entry. The single-group overload reads one group and ignores groups missing
 * from the table.
 */
using System.Collections.Generic;
using MFilesAPI;

#nullable enable

namespace CyviRel.Common.Settings
{
    internal class RemoteVaultSettingsManager : SettingsManager<SettingsGroup>
    {
        /// <summary>
        /// Hides the base class field of the same name, so the methods here read this table. It
        /// holds one entry, Configuration.
        /// </summary>
        protected readonly static new Dictionary<SettingsGroup, GroupDefinition> supportedSettingGroups = new Dictionary<SettingsGroup, GroupDefinition>() 
        { 
            { SettingsGroup.Configuration, new GroupDefinition(MFNamedValueType.MFConfigurationValue, "M-Files.Settings", "configuration") },
        };

        protected struct GroupDefinition
        {
            public GroupDefinition(MFNamedValueType nvt, string @namespace, string key)
            {
                Nvt = nvt;
                Namespace = @namespace;
                Key = key;
            }

            public MFNamedValueType Nvt { get; }
            public string Namespace { get; }
            public string Key { get; }
        }

        public void LoadSettingsFromVault(Vault vault)
        {
            // Keyed by named-value type, then by namespace, so groups sharing both reuse one
            // GetNamedValues fetch within a call. The cache is cleared before returning.
            Dictionary<MFNamedValueType, Dictionary<string, NamedValues>> namedValuesCache = new();
            foreach (var groupName in supportedSettingGroups.Keys)
            {
                var nvt = supportedSettingGroups[groupName].Nvt;
                var ns = supportedSettingGroups[groupName].Namespace;
                var key = supportedSettingGroups[groupName].Key;

                if (!namedValuesCache.ContainsKey(nvt))
                    namedValuesCache.Add(nvt, new Dictionary<string, NamedValues>());

                if (!namedValuesCache[nvt].ContainsKey(ns))
                    namedValuesCache[nvt].Add(ns, vault.NamedValueStorageOperations.GetNamedValues(nvt, ns));

                var settings = namedValuesCache[nvt][ns].get_Value(key).ToString();
                // Only non-null text reaches the settings cache.
                if (settings != null)
                    SetSettingsIntoCache(groupName, settings);
            }
            namedValuesCache.Clear();
        }

        public void LoadSettingsFromVault(Vault vault, SettingsGroup groupid)
        {
            if (supportedSettingGroups.ContainsKey(groupid))
            {
                var nvt = supportedSettingGroups[groupid].Nvt;
                var ns = supportedSettingGroups[groupid].Namespace;
                var key = supportedSettingGroups[groupid].Key;
                // Fetches the named values again on every call, without the per-call cache the
                // full load uses.
                var settings = vault.NamedValueStorageOperations.GetNamedValues(nvt, ns).get_Value(key).ToString();
                SetSettingsIntoCache(groupid, settings);
            }
        }
    }
}
