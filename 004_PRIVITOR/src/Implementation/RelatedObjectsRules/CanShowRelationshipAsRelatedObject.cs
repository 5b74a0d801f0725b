/*
 * Loads rules that combine several lists of IDs with three Match values and a CanShow value. The
 * lists hold main, related and parent-of-main object type IDs and property definition IDs.
 * ReadRelatedObjectsRules reads from one source only. That is either the
 * "CanShowRelationshipAsRelatedObject" named value, turning each JSON property into a rule, or the
 * registry subkeys of that name under the vault's rule key. Rules are created by
 * GetCanShowRelatedObjectsForMainObjectRule and filled by the reader for their source, after the
 * base class reads the View list. The three Match values are object-typed: null until a source
 * supplies one, then a boxed int.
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

    public sealed class CanShowRelationshipAsRelatedObject: RelatedObjectsRule
    {
        private List<int> mainObjectTypes;
        private List<int> relatedObjectTypes;
        private List<int> parentOfMainObjectTypes;
        private List<int> propertyDefs;
        /// <summary>
        /// Null until a reader sets it, then a boxed int, so a caller must check for null before
        /// unboxing.
        /// </summary>
        private object matchFromRelationships;
        private object matchToRelationships;
        private object matchRecursiveRelatedObjectOnly;
 
        public List<int> MainObjectTypes
        {
            get { return mainObjectTypes; }
            set { mainObjectTypes = value; }
        }

        public List<int> RelatedObjectTypes
        {
            get { return relatedObjectTypes; }
            set { relatedObjectTypes = value; }
        }

        public List<int> ParentOfMainObjectTypes
        {
            get { return parentOfMainObjectTypes; }
            set { parentOfMainObjectTypes = value; }
        }

        public List<int> PropertyDefs
        {
            get { return propertyDefs; }
            set { propertyDefs = value; }
        }

        public object MatchFromRelationships
        {
            get { return matchFromRelationships; }
            set { matchFromRelationships = value; }
        }
        
        public object MatchToRelationships
        {
            get { return matchToRelationships; }
            set { matchToRelationships = value; }
        }
        
        public object MatchRecursiveRelatedObjectOnly
        {
            get { return matchRecursiveRelatedObjectOnly; }
            set { matchRecursiveRelatedObjectOnly = value; }
        }

        /// <summary>
        /// Returns a new, possibly empty, list and never null.
        /// </summary>
        public static List<CanShowRelationshipAsRelatedObject> ReadRelatedObjectsRules(LogicContext logicContext, Dictionary<string, List<JToken>> namedValues, bool useNamedValueStorage)
        {
            CanShowRelationshipAsRelatedObject  canShowRelationshipAsRelatedObjectRule;

            List<CanShowRelationshipAsRelatedObject> canShowRelationshipAsRelatedObjectRuleList = new List<CanShowRelationshipAsRelatedObject>();

            // Get rules from Named value storage
            if (useNamedValueStorage)
            {
                try
                {
                    JProperty jsonProperty = null;

                    // find all saved rules in namedValue
                    foreach (JToken jtoken in namedValues["CanShowRelationshipAsRelatedObject"])
                    {
                        // Each child is cast to JProperty and its value read as one rule, so an
                        // object with three properties yields three rules.
                        foreach (JToken jtoken2 in jtoken)
                        {
                            jsonProperty = (JProperty)jtoken2;
                            canShowRelationshipAsRelatedObjectRule = GetCanShowRelatedObjectsForMainObjectRule();
                            canShowRelationshipAsRelatedObjectRule.ReadFromNVS(jsonProperty.Value);
                            canShowRelationshipAsRelatedObjectRuleList.Add(canShowRelationshipAsRelatedObjectRule);
                        }

                    }
                }
                catch (JsonReaderException ex)
                {
                    // The error is logged at Information level, and the rules collected so far are
                    // returned.
                    Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(ex, String.Empty,
                        string.Format("Failed to parse named value '{0}' in M-Files.Core.Client.Settings namespace ",
                            "CanShowRelationshipAsRelatedObject")), EventLogEntryType.Information, true, "");

                    return canShowRelationshipAsRelatedObjectRuleList;
                }

                return canShowRelationshipAsRelatedObjectRuleList;
            }

            //// get rules from windows registry
            String rulesRegistryKeyString = Helper.GetRelationshipRuleKey(logicContext.MFilesVersion, logicContext.Vault.Name);
            rulesRegistryKeyString = rulesRegistryKeyString + "\\" + "CanShowRelationshipAsRelatedObject";
            // Read-only open under HKEY_LOCAL_MACHINE of the path built from the M-Files version,
            // the vault name and this rule name.
            RegistryKey canShowRelationshipAsRelatedObjectKey = Registry.LocalMachine.OpenSubKey(rulesRegistryKeyString);

            // No key means no configured rules, so an empty list is returned.
            if (canShowRelationshipAsRelatedObjectKey == null)
            {
                return canShowRelationshipAsRelatedObjectRuleList;
            }

            string[] childKeyArray = canShowRelationshipAsRelatedObjectKey.GetSubKeyNames();

            foreach (String childKeyName in childKeyArray)
            {
                // The child key is disposed after reading; the rule holds copied values, so it is
                // added to the list after the using block.
                using (RegistryKey child = canShowRelationshipAsRelatedObjectKey.OpenSubKey(childKeyName))
                {
                    canShowRelationshipAsRelatedObjectRule = GetCanShowRelatedObjectsForMainObjectRule();
                    canShowRelationshipAsRelatedObjectRule.ReadFromRegistry(child);
                }
                canShowRelationshipAsRelatedObjectRuleList.Add(canShowRelationshipAsRelatedObjectRule);
            }
            return canShowRelationshipAsRelatedObjectRuleList;
        }

        /// <summary>
        /// Only value names present in the key overwrite defaults. The list values are
        /// comma-separated text, while the Match values, CanShow and Enabled are DWORDs unboxed
        /// with (int).
        /// </summary>
        public override void ReadFromRegistry(RegistryKey key)
        {
            base.ReadFromRegistry(key);
            if (key.GetValue("MainObjectType") != null)
            {
                MainObjectTypes
                    = ReadNumbersFromString(key.GetValue("MainObjectType").ToString());
            }
            if (key.GetValue("RelatedObjectType") != null)
            {
                RelatedObjectTypes = ReadNumbersFromString(key.GetValue("RelatedObjectType").ToString());
            }
            if (key.GetValue("ParentOfMainObjectType") != null)
            {
                ParentOfMainObjectTypes
                    = ReadNumbersFromString(key.GetValue("ParentOfMainObjectType").ToString());
            }
            if (key.GetValue("PropertyDef") != null)
            {
                // "PropertyDef" text such as "1020,1021" becomes [1020, 1021]; non-numeric entries
                // are dropped.
                PropertyDefs = ReadNumbersFromString(key.GetValue("PropertyDef").ToString());
            }
            if (key.GetValue("MatchFromRelationships") != null)
            {
                // Unboxing requires a DWORD value, and InvalidCastException is thrown for strings
                // or other kinds. The result is stored as a boxed int in an object field.
                MatchFromRelationships = (int)key.GetValue("MatchFromRelationships");
            }
            if (key.GetValue("MatchToRelationships") != null)
            {
                MatchToRelationships = (int)key.GetValue("MatchToRelationships");
            }
            if (key.GetValue("MatchRecursiveRelatedObjectOnly") != null)
            {
                MatchRecursiveRelatedObjectOnly = (int)key.GetValue("MatchRecursiveRelatedObjectOnly");
            }
            if (key.GetValue("CanShow") != null)
            {
                CanShow = (int)key.GetValue("CanShow");
            }
            if (key.GetValue("Enabled") != null)
            {
                Enabled = (int)key.GetValue("Enabled");
            }
        }

        /// <summary>
        /// Reads the same names from a JSON rule object; missing names leave current values
        /// unchanged.
        /// </summary>
        public override void ReadFromNVS(JToken rule)
        {
            base.ReadFromNVS(rule);
            if (rule["MainObjectType"] != null)
            {
                MainObjectTypes
                    = ReadNumbersFromString(rule["MainObjectType"].ToString());
            }
            if (rule["RelatedObjectType"] != null)
            {
                RelatedObjectTypes = ReadNumbersFromString(rule["RelatedObjectType"].ToString());
            }
            if (rule["ParentOfMainObjectType"] != null)
            {
                ParentOfMainObjectTypes
                    = ReadNumbersFromString(rule["ParentOfMainObjectType"].ToString());
            }
            if (rule["PropertyDef"] != null)
            {
                PropertyDefs = ReadNumbersFromString(rule["PropertyDef"].ToString());
            }
            if (rule["MatchFromRelationships"] != null)
            {
                // Json.NET's explicit int conversion is used directly, without the TryParse
                // fallback applied to CanShow and Enabled. A value it cannot convert therefore
                // throws instead of being skipped.
                MatchFromRelationships = (int)rule["MatchFromRelationships"];
            }
            if (rule["MatchToRelationships"] != null)
            {
                MatchToRelationships = (int)rule["MatchToRelationships"];
            }
            if (rule["MatchRecursiveRelatedObjectOnly"] != null)
            {
                MatchRecursiveRelatedObjectOnly = (int)rule["MatchRecursiveRelatedObjectOnly"];
            }
            if (rule["CanShow"] != null)
            {
                // Presence sets CanShow to 1; a parsable integer then replaces it, so "0" gives 0
                // and "yes" stays 1.
                CanShow = 1;
                int canShowIntValue = 0;
                if (int.TryParse(rule["CanShow"].ToString(), out canShowIntValue))
                {
                    CanShow = canShowIntValue;
                }
            }

            // An Enabled value that fails TryParse is ignored, so Enabled keeps its default of 1.
            int enabledIntValue = 0;
            if (rule["Enabled"] != null)
            {
                if (int.TryParse(rule["Enabled"].ToString(), out enabledIntValue))
                {
                    Enabled = enabledIntValue;
                }
            }
        }


        /// <summary>
        /// Returns a new CanShowRelationshipAsRelatedObject with null lists and Match values,
        /// Enabled 1 and CanShow 0; both loading paths use it.
        /// </summary>
        public static CanShowRelationshipAsRelatedObject GetCanShowRelatedObjectsForMainObjectRule()
        {
            return new CanShowRelationshipAsRelatedObject();
        }
    }
}
