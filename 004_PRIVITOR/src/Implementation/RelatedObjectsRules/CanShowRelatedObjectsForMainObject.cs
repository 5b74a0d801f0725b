/*
 * Loads rules holding a list of main object type IDs, a list of parent-of-main object type IDs and
 * a CanShow value. ReadRelatedObjectsRules takes them from the
 * "CanShowRelatedObjectsForMainObject" named value when useNamedValueStorage is true. Otherwise it
 * takes them from the subkeys of that name under the vault's rule key in HKEY_LOCAL_MACHINE. Both
 * readers call the base reader first, for the View list, and then overwrite only the values the
 * source contains.
 */
namespace MivaLia.RelatedObjectsRules
{
    using System;
    using Microsoft.Win32;
    using PRIVITOR.Utils;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Diagnostics;

    public sealed class CanShowRelatedObjectsForMainObject: RelatedObjectsRule
    {
        private List<int> mainObjectTypeList;
        private List<int> parentOfMainObjectTypeList;

        public List<int> MainObjectTypeList
        {
            get { return mainObjectTypeList; }
            set { mainObjectTypeList = value; }
        }

        public List<int> ParentOfMainObjectTypeList
        {
            get { return parentOfMainObjectTypeList; }
            set { parentOfMainObjectTypeList = value; }
        }

        /// <summary>
        /// The returned list is never null. It is empty when the registry key is missing or the
        /// named value holds no properties.
        /// </summary>
        public static List<CanShowRelatedObjectsForMainObject> ReadRelatedObjectsRules(LogicContext logicContext, Dictionary<string, List<JToken>> namedValues, bool useNamedValueStorage)
        {

            List<CanShowRelatedObjectsForMainObject> canShowRelationshipAsRelatedObjectRuleList = new List<CanShowRelatedObjectsForMainObject>();

            // Get rules from Named value storage
            if (useNamedValueStorage)
            {
                try
                {
                    JProperty jsonProperty = null;

                    // find all saved rules in namedValue
                    foreach (JToken jtoken in namedValues["CanShowRelatedObjectsForMainObject"])
                    {
                        // Every child must be a JProperty. For example, a token
                        // {"R1":{"CanShow":"1"}} produces one rule with CanShow 1 and Enabled 1.
                        foreach (JToken jtoken2 in jtoken)
                        {
                            jsonProperty = (JProperty)jtoken2;
                            CanShowRelatedObjectsForMainObject can_Show_Relationship_As_Related_Object_Rule = GetCanShowRelatedObjectsForMainObjectRule();
                            can_Show_Relationship_As_Related_Object_Rule.ReadFromNVS(jsonProperty.Value);
                            canShowRelationshipAsRelatedObjectRuleList.Add(can_Show_Relationship_As_Related_Object_Rule);
                        }

                    }
                }
                catch (JsonReaderException ex)
                {

                    // Rules added before the parse error are kept in the returned list.
                    Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(ex, String.Empty,
                        string.Format("Failed to parse named value '{0}' in M-Files.Core.Client.Settings namespace ", "CanShowRelationshipAsRelatedObject")), EventLogEntryType.Information, true, "");
                   // return empty List;  
                   return canShowRelationshipAsRelatedObjectRuleList;   
                }

                return canShowRelationshipAsRelatedObjectRuleList;
            }


            //// get rules from windows registry
            String rulesRegistryKeyString = Helper.GetRelationshipRuleKey(logicContext.MFilesVersion, logicContext.Vault.Name);
            rulesRegistryKeyString = rulesRegistryKeyString + "\\" + "CanShowRelatedObjectsForMainObject";
            // OpenSubKey returns null when the path does not exist, which leads to the empty-list
            // return below.
            RegistryKey canShowRelatedObjectsForMainObjectKey = Registry.LocalMachine.OpenSubKey(rulesRegistryKeyString);

            if (canShowRelatedObjectsForMainObjectKey == null)
            {
                return canShowRelationshipAsRelatedObjectRuleList;
            }

            string[] childKeyArray = canShowRelatedObjectsForMainObjectKey.GetSubKeyNames();

            foreach (String childKeyName in childKeyArray)
            {
                // The rule is built and added while the child key is still open; it keeps only
                // copied values, not the key.
                using (RegistryKey child = canShowRelatedObjectsForMainObjectKey.OpenSubKey(childKeyName))
                {
                    CanShowRelatedObjectsForMainObject can_Show_Relationship_As_Related_Object_Rule = GetCanShowRelatedObjectsForMainObjectRule();
                    can_Show_Relationship_As_Related_Object_Rule.ReadFromRegistry(child);
                    canShowRelationshipAsRelatedObjectRuleList.Add(can_Show_Relationship_As_Related_Object_Rule);
                }
            }

            return canShowRelationshipAsRelatedObjectRuleList;
        }

        public static CanShowRelatedObjectsForMainObject GetCanShowRelatedObjectsForMainObjectRule()
        {
            return new CanShowRelatedObjectsForMainObject();
        }

        /// <summary>
        /// Values absent from the key keep their defaults: null lists, CanShow 0 and Enabled 1.
        /// </summary>
        public override void ReadFromRegistry(RegistryKey key)
        {
            base.ReadFromRegistry(key);
            if (key.GetValue("MainObjectType") != null)
            {
                // Comma-separated text such as "0,9" becomes [0, 9]; entries that fail to parse
                // are dropped.
                MainObjectTypeList = ReadNumbersFromString(key.GetValue("MainObjectType").ToString());
            }
            if (key.GetValue("ParentOfMainObjectType") != null)
            {
                ParentOfMainObjectTypeList = ReadNumbersFromString(key.GetValue("ParentOfMainObjectType").ToString());
            }
            if (key.GetValue("CanShow") != null)
            {
                // CanShow and Enabled must be DWORD values for these unboxing casts; other kinds
                // throw InvalidCastException.
                CanShow = (int)key.GetValue("CanShow");
            }

            if (key.GetValue("Enabled") != null)
            {
                Enabled = (int)key.GetValue("Enabled");
            }
        }

        /// <summary>
        /// Mirrors the registry reader for a JSON rule object, but parses CanShow and Enabled with
        /// TryParse instead of casting.
        /// </summary>
        public override void ReadFromNVS(JToken rule)
        {
            base.ReadFromNVS(rule);
            if (rule["MainObjectType"] != null)
            {
                MainObjectTypeList = ReadNumbersFromString(rule["MainObjectType"].ToString());
            }
            if (rule["ParentOfMainObjectType"] != null)
            {
                ParentOfMainObjectTypeList = ReadNumbersFromString(rule["ParentOfMainObjectType"].ToString());
            }
            if (rule["CanShow"] != null)
            {
                // A present but unparsable CanShow, such as "on", leaves 1; a numeric string such
                // as "0" sets 0.
                CanShow = 1;
                int canShowIntValue = 0;
                if (int.TryParse(rule["CanShow"].ToString(), out canShowIntValue))
                {
                    CanShow = canShowIntValue;
                }
            }

            // Enabled is set only when the value parses, so otherwise it keeps 1.
            int enabledIntValue = 0;
            if (rule["Enabled"] != null)
            {
                if (int.TryParse(rule["Enabled"].ToString(), out enabledIntValue))
                {
                    Enabled = enabledIntValue;
                }
            }
        }
    }
}
