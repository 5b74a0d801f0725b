namespace MivaLia.RelatedObjectsRules
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    public class RelatedObjectsRuleInfo
    {
        private List<CanPlaceRelatedObjectUnderGroupLabel> m_CanPlaceRelatedObjectUnderGroupLabelRuleList;
        private List<CanShowCreateRelatedObjectLink> m_CanShowCreateRelatedObjectLinkRuleList;
        private List<CanShowRelatedObjectsForMainObject> m_CanShowRelatedObjectsForMainObjectRuleList;
        private List<CanShowRelationshipAsRelatedObject> m_CanShowRelationshipAsRelatedObjectRuleList;

        // Get rule lists properties.
        public List<CanPlaceRelatedObjectUnderGroupLabel> CanPlaceRelatedObjectUnderGroupLabelRuleList
        {
            get
            {
                return m_CanPlaceRelatedObjectUnderGroupLabelRuleList;
            }
        }

        public List<CanShowCreateRelatedObjectLink> CanShowCreateRelatedObjectLinkRuleList
        {
            get
            {
                return m_CanShowCreateRelatedObjectLinkRuleList;
            }
        }

        public List<CanShowRelatedObjectsForMainObject> CanShowRelatedObjectsForMainObjectRuleList
        {
            get
            {
                return m_CanShowRelatedObjectsForMainObjectRuleList;
            }
        }

        public List<CanShowRelationshipAsRelatedObject> CanShowRelationshipAsRelatedObjectRuleList
        {
            get
            {
                return m_CanShowRelationshipAsRelatedObjectRuleList;
            }
        }

        public RelatedObjectsRuleInfo()
        {
        }
        public RelatedObjectsRuleInfo(LogicContext logicContext)
        {
            bool useNamedValueStorage = false;
            // Create dictionary to save named values info.
            Dictionary<string, List<JToken>> namedValues = new Dictionary<string, List<JToken>> ();
            namedValues.Add("CanShowRelationshipAsRelatedObject", new List<JToken> ());
            namedValues.Add("CanShowCreateRelatedObjectLink", new List<JToken> ());
            namedValues.Add("CanPlaceRelatedObjectUnderGroupLabel", new List<JToken> ());
            namedValues.Add("CanShowRelatedObjectsForMainObject", new List<JToken> ());

            MFilesAPI.NamedValues valueList = new MFilesAPI.NamedValuesClass();
            // if values not exist in M-Files Server Named Value Storage will occur exception when reading values.
            // therefore we need to check if values exists
            try
            {
                valueList = logicContext.Vault.NamedValueStorageOperations.GetNamedValues(MFilesAPI.MFNamedValueType.MFConfigurationValue, "M-Files.Core.RelatedObjects.Rules");

                // in case that values are readable Dictionary will be filled.
                foreach (string valueName in valueList.Names)
                {
                    try
                    {
                        //Get value from VAU storage and convert to string.
                        string value = valueList[valueName].ToString();

                        useNamedValueStorage = true;

                        // Sets all values in string if value is empty.
                        // In this format is able to convert string to JSON format
                        string ruleList = string.Empty.Equals(value) ? "{}" : value;

                        // convert list string to array and try to find value and add it to dictionary

                        if (!string.Empty.Equals(ruleList))
                        {
                            JObject dataJson = JObject.Parse(ruleList);   
                                     
                            foreach (var rule in dataJson)
                            {
                                if (namedValues.ContainsKey(rule.Key))
                                {
                                    namedValues[rule.Key].Add(rule.Value);
                                }
                            }
                        }
                    }
                    catch (Newtonsoft.Json.JsonReaderException ex)
                    {
                        PRIVITOR.Utils.Helper.WriteToApplicationLog(
                            PRIVITOR.Utils.Helper.FormatExceptionDetailsForEventLog(ex, String.Empty,
                            String.Format ("Failed to parse named value '{0}' in M-Files.Core.Client.Settings namespace ", valueName)), EventLogEntryType.Information, true, "");
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                // case: value not exists but Data View rules exists in Windows Registry.
                // In Windows Registry are rules that was modified to set values in NVS.
                // In this case we will read rules from Windows Registry
            }
            catch (Exception exception)
            {
                // 67 error occures if namedValue does not exists
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(exception.InnerException != null ? exception.InnerException.Message : exception.Message) == 67)
                {
                    throw;
                }
            }

            // Now read all rules

            m_CanPlaceRelatedObjectUnderGroupLabelRuleList = CanPlaceRelatedObjectUnderGroupLabel.ReadRelatedObjectsRules(logicContext, namedValues, useNamedValueStorage);
            m_CanShowCreateRelatedObjectLinkRuleList = CanShowCreateRelatedObjectLink.ReadRelatedObjectsRules(logicContext, namedValues, useNamedValueStorage);
            m_CanShowRelatedObjectsForMainObjectRuleList = CanShowRelatedObjectsForMainObject.ReadRelatedObjectsRules(logicContext, namedValues, useNamedValueStorage);
            m_CanShowRelationshipAsRelatedObjectRuleList = CanShowRelationshipAsRelatedObject.ReadRelatedObjectsRules(logicContext, namedValues, useNamedValueStorage);
        }
   }

}
