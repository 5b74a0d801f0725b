/*
 * Loads rules that carry lists of main, related and parent-of-main object type IDs together with a
 * CanShow value. ReadRelatedObjectsRules reads from one source only. That is either the
 * "CanShowCreateRelatedObjectLink" named value, giving one rule per JSON property, or the subkeys
 * of the same name under the vault's registry rule key. Each rule comes from GetRule and is filled
 * by the reader for its source. That reader first lets the base class pick up the View list and
 * then overwrites only the values the source contains.
 */
namespace MivaLia.RelatedObjectsRules
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Win32;
    using PRIVITOR.Utils;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Diagnostics;
   
    public sealed class CanShowCreateRelatedObjectLink : RelatedObjectsRule
    {
        private List<int> relatedObjectTypes;
        private List<int> mainObjectTypes;
        private List<int> parentOfMainObjectTypes;

        public List<int> RelatedObjectTypes
        {
            get { return relatedObjectTypes; }
            set { relatedObjectTypes = value; }
        }

        public List<int> MainObjectTypes
        {
            get { return mainObjectTypes; }
            set { mainObjectTypes = value; }
        }

        public List<int> ParentOfMainObjectTypes
        {
            get { return parentOfMainObjectTypes; }
            set { parentOfMainObjectTypes = value; }
        }


        /// <summary>
        /// The list values are read as text, but CanShow and Enabled are unboxed from DWORDs, so a
        /// string value under those names throws InvalidCastException. CanShow keeps the base
        /// default of 0 when the value is absent.
        /// </summary>
        public override void ReadFromRegistry(RegistryKey key)
        {
            base.ReadFromRegistry(key);
            if (key.GetValue("MainObjectType") != null)
            {
                // The registry value name is singular while the property is plural. The text is
                // split on commas, so "3, 7" gives [3, 7].
                MainObjectTypes = ReadNumbersFromString(key.GetValue("MainObjectType").ToString());
            }
            if (key.GetValue("RelatedObjectType") != null)
            {
                RelatedObjectTypes = ReadNumbersFromString(key.GetValue("RelatedObjectType").ToString());
            }
            if (key.GetValue("ParentOfMainObjectType") != null)
            {
                ParentOfMainObjectTypes = ReadNumbersFromString(key.GetValue("ParentOfMainObjectType").ToString());
            }
            if (key.GetValue("CanShow") != null)
            {
                // CanShow is typed object in the base class, so this stores a boxed int.
                CanShow = (int)key.GetValue("CanShow");
            }

            if (key.GetValue("Enabled") != null)
            {
                Enabled = (int)key.GetValue("Enabled");
            }
        }

        /// <summary>
        /// Reads the same value names as the registry reader, but from a JSON object; names missing
        /// from it leave the existing values unchanged.
        /// </summary>
        public override void ReadFromNVS(JToken rule)
        {
            base.ReadFromNVS(rule);
            if (rule["MainObjectType"] != null)
            {
                MainObjectTypes = ReadNumbersFromString(rule["MainObjectType"].ToString());
            }
            if (rule["RelatedObjectType"] != null)
            {
                RelatedObjectTypes = ReadNumbersFromString(rule["RelatedObjectType"].ToString());
            }
            if (rule["ParentOfMainObjectType"] != null)
            {
                ParentOfMainObjectTypes = ReadNumbersFromString(rule["ParentOfMainObjectType"].ToString());
            }

            if (rule["CanShow"] != null)
            {
                // A present CanShow defaults to 1 and is replaced only by a parsable integer, so
                // "2" gives 2 and "true" gives 1.
                CanShow = 1;
                int canShowIntValue = 0;
                if (int.TryParse(rule["CanShow"].ToString(), out canShowIntValue))
                {
                    CanShow = canShowIntValue;
                }
            }

            int enabledIntValue = 0;
            if (rule["Enabled"] != null)
            {
                // An unparsable Enabled is ignored, keeping the base default of 1.
                if (int.TryParse(rule["Enabled"].ToString(), out enabledIntValue))
                {
                    Enabled = enabledIntValue;
                }
            }
        }

        /// <summary>
        /// Never returns null: an absent registry key or an empty named value yields an empty list.
        /// </summary>
        public static List<CanShowCreateRelatedObjectLink> ReadRelatedObjectsRules(LogicContext logicContext, Dictionary<string, List<JToken>> namedValues, bool useNamedValueStorage)
        {
            CanShowCreateRelatedObjectLink canShowCreateRelatedObjectLink;
            List<CanShowCreateRelatedObjectLink> canShowCreateRelatedObjectLinkRuleList = new List<CanShowCreateRelatedObjectLink>();

            // Get rules from Named value storage
            if (useNamedValueStorage)
            {
                try
                {
                    JProperty jsonProperty = null;

                    // find all saved rules in namedValue
                    foreach (JToken jtoken in namedValues["CanShowCreateRelatedObjectLink"])
                    {
                        // Each token's children must be JProperty instances for the cast below;
                        // every property's value becomes one rule.
                        foreach (JToken jtoken2 in jtoken)
                        {
                            jsonProperty = (JProperty)jtoken2;
                            canShowCreateRelatedObjectLink = GetRule();
                            canShowCreateRelatedObjectLink.ReadFromNVS(jsonProperty.Value);
                            canShowCreateRelatedObjectLinkRuleList.Add(canShowCreateRelatedObjectLink);
                        }
                    }
                }
                catch (JsonReaderException ex)
                {
                    // Logs at Information level, then returns whatever rules were added before the
                    // parse error.
                    Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(ex, String.Empty,
                        string.Format("Failed to parse named value '{0}' in M-Files.Core.Client.Settings namespace ", "CanShowCreateRelatedObjectLink")), EventLogEntryType.Information, true, "");

                    return canShowCreateRelatedObjectLinkRuleList;
                }
                
                return canShowCreateRelatedObjectLinkRuleList;
            }

            //// get rules from windows registry
            String rulesRegistryKeyString = Helper.GetRelationshipRuleKey(logicContext.MFilesVersion, logicContext.Vault.Name);
            rulesRegistryKeyString = rulesRegistryKeyString + "\\" + "CanShowCreateRelatedObjectLink";
            // Opens the key read-only under HKEY_LOCAL_MACHINE. The path depends on the
            // logicContext's M-Files version and vault name.
            RegistryKey CanShowCreateRelatedObjectLinkKey = Registry.LocalMachine.OpenSubKey(rulesRegistryKeyString);

            if (CanShowCreateRelatedObjectLinkKey == null)
            {
                return canShowCreateRelatedObjectLinkRuleList;
            }

            string[] childKeyArray = CanShowCreateRelatedObjectLinkKey.GetSubKeyNames();

            foreach (String childKeyName in childKeyArray)
            {
                // Each subkey is read as one rule, whatever its name.
                using (RegistryKey child = CanShowCreateRelatedObjectLinkKey.OpenSubKey(childKeyName))
                {
                    canShowCreateRelatedObjectLink = GetRule();
                    canShowCreateRelatedObjectLink.ReadFromRegistry(child);
                }
                canShowCreateRelatedObjectLinkRuleList.Add(canShowCreateRelatedObjectLink);
            }
            return canShowCreateRelatedObjectLinkRuleList;
        }

        /// <summary>
        /// Factory used by both loading paths; a new rule starts with null lists, Enabled 1 and
        /// CanShow 0.
        /// </summary>
        public static CanShowCreateRelatedObjectLink GetRule()
        {
            return new CanShowCreateRelatedObjectLink();
        }
    }
}
