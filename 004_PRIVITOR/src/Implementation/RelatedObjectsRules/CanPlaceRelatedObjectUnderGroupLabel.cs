/*
 * Loads and holds rules that pair lists of main and related object type IDs with a
 * CanPlaceUnderGroupLabel value. ReadRelatedObjectsRules uses one source only. With
 * useNamedValueStorage it builds a rule from each JSON property under the
 * "CanPlaceRelatedObjectUnderGroupLabel" named value and returns without touching the registry.
 * Otherwise it builds one rule per subkey of that name under the vault's rule key in
 * HKEY_LOCAL_MACHINE. Each rule is filled by the base reader first, which supplies the View list,
 * and then by this class's own values, so any value absent from the source keeps its default.
 */
namespace MivaLia.RelatedObjectsRules
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Win32;
    using PRIVITOR.Utils;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public sealed class CanPlaceRelatedObjectUnderGroupLabel : RelatedObjectsRule
    {
        private List<int> relatedObjectType;
        private List<int> mainObjectType;
        /// <summary>
        /// Stays 0 unless the source supplies a value. The registry path stores the DWORD as read,
        /// while the JSON path turns any present but non-numeric value into 1.
        /// </summary>
        private int canPlaceUnderGroupLabel;

        public List<int> RelatedObjectType
        {
            get { return relatedObjectType; }
            set { relatedObjectType = value; }
        }

        public List<int> MainObjectType
        {
            get { return mainObjectType; }
            set { mainObjectType = value; }
        }

        public int CanPlaceUnderGroupLabel
        {
            get { return canPlaceUnderGroupLabel; }
            set { canPlaceUnderGroupLabel = value; }
        }

        /// <summary>
        /// Returns a new list on every call. A missing registry key, or a named value with no
        /// properties, gives an empty list rather than null.
        /// </summary>
        public static List<CanPlaceRelatedObjectUnderGroupLabel> ReadRelatedObjectsRules(LogicContext logicContext, Dictionary<string, List<JToken>> namedValues, bool useNamedValueStorage)
        {
            CanPlaceRelatedObjectUnderGroupLabel canPlaceRelatedObjectUnderGroupLabel;
            List<CanPlaceRelatedObjectUnderGroupLabel> canPlaceRelatedObjectUnderGroupLabelRuleList = new List<CanPlaceRelatedObjectUnderGroupLabel>();

            // Get rules from Named value storage
            if (useNamedValueStorage)
            {
                try
                {
                    JProperty jsonProperty = null;

                    // find all saved rules in namedValue
                    foreach (JToken jtoken in namedValues["CanPlaceRelatedObjectUnderGroupLabel"])
                    {
                        foreach (JToken jtoken2 in jtoken)
                        {
                            // The cast needs each child to be a JProperty; only its value is
                            // passed on as the rule body.
                            jsonProperty = (JProperty)jtoken2;
                            canPlaceRelatedObjectUnderGroupLabel = GetRule();
                            canPlaceRelatedObjectUnderGroupLabel.ReadFromNVS(jsonProperty.Value);
                            canPlaceRelatedObjectUnderGroupLabelRuleList.Add(canPlaceRelatedObjectUnderGroupLabel);
                        }

                    }
                }
                catch (JsonReaderException ex)
                {
                    Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(ex, String.Empty,
                        string.Format("Failed to parse named value '{0}' in M-Files.Core.Client.Settings namespace ", "CanPlaceRelatedObjectUnderGroupLabel")), System.Diagnostics.EventLogEntryType.Information, true, "");

                    // Rules parsed before the failure stay in the returned list, so the caller
                    // gets a partial result plus an Information-level event log entry.
                    return canPlaceRelatedObjectUnderGroupLabelRuleList;
                }

                return canPlaceRelatedObjectUnderGroupLabelRuleList;
            }

            //// get rules from windows registry
            String rulesRegistryKeyString = Helper.GetRelationshipRuleKey(logicContext.MFilesVersion, logicContext.Vault.Name);
            // If GetRelationshipRuleKey returns K, the path becomes
            // K\CanPlaceRelatedObjectUnderGroupLabel. OpenSubKey with a single argument opens it
            // read-only.
            rulesRegistryKeyString = rulesRegistryKeyString + "\\" + "CanPlaceRelatedObjectUnderGroupLabel";
            RegistryKey CanPlaceRelatedObjectUnderGroupLabelKey = Registry.LocalMachine.OpenSubKey(rulesRegistryKeyString);

            // A missing key means no rules are configured; it is not treated as an error.
            if (CanPlaceRelatedObjectUnderGroupLabelKey == null)
            {
                return canPlaceRelatedObjectUnderGroupLabelRuleList;
            }

            string[] childKeyArray = CanPlaceRelatedObjectUnderGroupLabelKey.GetSubKeyNames();

            foreach (String childKeyName in childKeyArray)
            {
                // The child key is closed as soon as its values are copied into the rule. The rule
                // keeps no registry handle, so it can be added after the using block ends.
                using (RegistryKey child = CanPlaceRelatedObjectUnderGroupLabelKey.OpenSubKey(childKeyName))
                {
                    canPlaceRelatedObjectUnderGroupLabel = GetRule();
                    canPlaceRelatedObjectUnderGroupLabel.ReadFromRegistry(child);
                }
                canPlaceRelatedObjectUnderGroupLabelRuleList.Add(canPlaceRelatedObjectUnderGroupLabel);
            }

            return canPlaceRelatedObjectUnderGroupLabelRuleList;
        }

        public static CanPlaceRelatedObjectUnderGroupLabel GetRule()
        {
            return new CanPlaceRelatedObjectUnderGroupLabel();
        }

        /// <summary>
        /// GetValue returns null for absent names, so only values present in the key overwrite the
        /// current ones. The (int) casts expect DWORD values, which GetValue returns boxed as int;
        /// any other value kind fails the cast with InvalidCastException.
        /// </summary>
        public override void ReadFromRegistry(RegistryKey key)
        {
            base.ReadFromRegistry(key);
            if (key.GetValue("MainObjectType") != null)
            {
                // The type lists are stored as comma-separated text; for example, "101,102" gives
                // [101, 102].
                MainObjectType
                    = ReadNumbersFromString(key.GetValue("MainObjectType").ToString());
            }
            if (key.GetValue("RelatedObjectType") != null)
            {
                RelatedObjectType = ReadNumbersFromString(key.GetValue("RelatedObjectType").ToString());
            }
            if (key.GetValue("CanPlaceUnderGroupLabel") != null)
            {
                CanPlaceUnderGroupLabel = (int)key.GetValue("CanPlaceUnderGroupLabel");
            }
            if (key.GetValue("Enabled") != null)
            {
                Enabled = (int)key.GetValue("Enabled");
            }
        }

        public override void ReadFromNVS(JToken rule)
        {
            base.ReadFromNVS(rule);
            if (rule["MainObjectType"] != null)
            {
                MainObjectType
                    = ReadNumbersFromString(rule["MainObjectType"].ToString());
            }
            if (rule["RelatedObjectType"] != null)
            {
                RelatedObjectType = ReadNumbersFromString(rule["RelatedObjectType"].ToString());
            }
            if (rule["CanPlaceUnderGroupLabel"] != null)
            {
                // Presence alone turns the flag on. "1" and "0" parse to 1 and 0, while a value
                // such as "yes" fails TryParse and leaves 1.
                CanPlaceUnderGroupLabel = 1;
                int intValue = 0;
                if (int.TryParse(rule["CanPlaceUnderGroupLabel"].ToString(), out intValue))
                {
                    CanPlaceUnderGroupLabel = intValue;
                }
            }

            // Enabled changes only when the value parses as an integer, so an unparsable value
            // keeps the base default of 1.
            int enableIntValue = 0;
            if (rule["Enabled"] != null)
            {
                if (int.TryParse(rule["Enabled"].ToString(), out enableIntValue))
                {
                    Enabled = enableIntValue;
                }
            }
        }

    }
}
