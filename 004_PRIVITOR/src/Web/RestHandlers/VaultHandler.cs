using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Runtime.InteropServices;
using System.Collections;
using MFilesAPI;
using BriviNor.Utils;
using BriviNor.Structs;
using System.Web.Security;
using System.Security;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.IO;
using Newtonsoft.Json;
using ObjVer = MFilesAPI.ObjVer;
using ObjVers = MFilesAPI.ObjVers;
using ObjID = MFilesAPI.ObjID;
using FileVer = MFilesAPI.FileVer;
using ObjType = MFilesAPI.ObjType;
using ObjTypes = MFilesAPI.ObjTypes;
using NamedValues = MFilesAPI.NamedValues;
using PropertyValues = MFilesAPI.PropertyValues;
using SearchConditions = MFilesAPI.SearchConditions;
using ObjectVersion = BriviNor.Structs.ObjectVersion;
using ObjectClass = BriviNor.Structs.ObjectClass;
using NamedACL = BriviNor.Structs.NamedACL;
using NamedValue = BriviNor.Structs.NamedValue;
using ObjectVersionAndProperties = BriviNor.Structs.ObjectVersionAndProperties;
using ObjectVersionPermissions = BriviNor.Structs.ObjectVersionPermissions;
using PropertyValue = BriviNor.Structs.PropertyValue;
using SearchCondition = BriviNor.Structs.SearchCondition;
using AccessControlList = BriviNor.Structs.AccessControlList;
using ValueListItem = BriviNor.Structs.ValueListItem;
using Workflow = BriviNor.Structs.Workflow;
using WorkflowState = BriviNor.Structs.WorkflowState;
using Newtonsoft.Json.Linq;

namespace PRIVITOR.RestHandlers
{
    public class VaultHandler
        : RestHandler
    {
        /// <summary>Execute a vault extension method.</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/extensionmethod/:ExtensionMethodName</resource>
        /// <example>~/example/vault/extensionmethod/1def9d8c-eb6d-4d0f-a6e5-7a1f8fe36b33/mymethodname</example>
        /// <param name="ExtensionMethodName" type="path">:ExtensionMethodName= Extension Method Name</param>
        /// <returns>Extension method output as a string.
        /// </returns>
        /// <remarks>The input and output parameters of the extension method are strings and therefore, the extension method has to await string as an input parameter and return string.</remarks>
        /// <error-codes>
        /// <error cref="ERROR_CODES.EXTENSION_METHOD_CALLING_FAILED" />
        /// </error-codes>
        [RestMethod(@"/vault/extensionmethod/(path)", Method = "POST", RawInput = true)]
        public void ExecuteVaultExtensionMethod(string ExtensionMethodName, string Input)
        {
            if (Input == null)
            {
                Input = "";
            }
            string returnString = LogicContext.Vault.ExtensionMethodOperations.ExecuteVaultExtensionMethod(ExtensionMethodName, Input);
            HttpContext.Response.ContentType = "text/plain; charset=UTF-8";
            HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
            HttpContext.Response.Write(returnString);
            HttpContext.Response.Flush();
        }

        /// <summary>Get the languagecode of vault</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/languagecode</resource>
        /// <example>~/example/vault/languagecod</example>
        /// <returns>LanguageCode as a string.
        /// </returns>
        /// <error-codes>
        /// </error-codes>
        [RestMethod(@"/vault/languagecode", Method = "GET")]
        public BriviNor.Structs.PrimitiveType<string> GetVaultLanguageCode()
        {
            return (BriviNor.Structs.PrimitiveType<string>)LogicContext.Vault.UserSettingOperations.GetVaultLanguageCode();
        }

        /// <summary>Change Language of Vault</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/changevaultlanguage</resource>
        /// <example>~/example/vault/changevaultlanguag</example>
        /// <param name="LanguageId" type="json">:LanguageId= LanguageCode Id</param>
        [RestMethod(@"/vault/changevaultlanguage", Method = "PUT")]
        public void ChangeVaultLanguage(string LanguageId)
        {
            LogicContext.Settings.UpdatedVaultLanguage = short.Parse(LanguageId);
            LogicContext.Vault.UserSettingOperations.ChangeVaultLanguage(short.Parse(LanguageId));
        }

        /// <summary>Get vault structure alias.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/structurealiases</resource>
        /// <example>~/example/vault/structurealiases</example>
        /// <returns>Array of Allias Array</returns>
        /// <see cref="RestHandlers.ValueListHandler.GetValueList(string)" />
        /// <see cref="RestHandlers.ValueListHandler.GetValueListItems(string)" />
        /// <see cref="RestHandlers.ValueListHandler.GetValueListItem(string, string)" />
        [RestMethod(@"/vault/structurealiases", Method = "GET")]
        public object GetVaultStructureAllias()
        {                                                                 
            
            Dictionary<string, Dictionary<string, object>> Alias = new Dictionary<string, Dictionary<string, object>>();
            Dictionary<string, object> valuelistItems = new Dictionary<string, object>();
            Dictionary<string, object> externalIDValuelistItems = new Dictionary<string, object>();
            object namedValues = GetNamedValues("3", "M-Files.Core.MetadataCard.Configuration.RuleSets");
            if (namedValues != null) {
                foreach (NamedValue nv in (NamedValue[])namedValues)
                {                       
                    if (nv.Name != "primary") continue;
                    var json = nv.Value;
                    if (json != null && json.Length>0)
                    {
                        json = FilterRules(json);             
                        Alias = GetAlias(json);                
                        valuelistItems = GetValueListItemIDFromGuid(json);                
                        externalIDValuelistItems = GetValueListItemIDFromexternalID(json);                
                    }
                }       
            }
            Alias.Add("6", valuelistItems);
            Alias.Add("ValueListItemsWithExternalID", externalIDValuelistItems);
            return Alias;
        }        

        private string FilterRules (string inputJosn)
        {        
            string JsonWithRules = "";  
            
            try
            {
                JsonTextReader reader = new JsonTextReader(new StringReader(inputJosn));
                StringBuilder sb = new StringBuilder();
                
                sb.AppendLine(@"{""rules"":[");
                bool Printingname = false;
                string PrintingEtype = "";

                while (reader.Read())
                {
                    if (reader.Value != null)
                    {
                        var jsonTxt = reader.Value.ToString().ToLower();
                        if (reader.TokenType == JsonToken.PropertyName)
                        {
                            if (jsonTxt == "filter" || jsonTxt == "behavior")
                            {
                                Printingname = true;
                                PrintingEtype = jsonTxt;
                            }
                        }                                       
                        string quot = "\"";
                        
                        if (Printingname && reader.TokenType == JsonToken.String)
                        {
                            Printingname = false;
                            if (PrintingEtype == "filter")
                            {
                                sb.AppendLine("{");
                            }                                                        
                            sb.AppendLine(quot + PrintingEtype + quot + "  :   " + jsonTxt);
                            if (PrintingEtype == "filter")
                            {
                                sb.AppendLine(",");
                            }

                            if (PrintingEtype == "behavior")
                            {
                                sb.AppendLine("},");
                            }
                        }
                    }
                }

                JsonWithRules= sb.ToString();
                if (JsonWithRules.LastIndexOf(",")>-1)
                {
                    JsonWithRules= JsonWithRules.Remove(JsonWithRules.LastIndexOf(","), 1);
                }                
                JsonWithRules += "]}";


            }
            catch (Exception e)
            {
            }

            return JsonWithRules;

        }

        private Dictionary<string, object> GetValueListItemIDFromexternalID (string json )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            var external_id = @"ext-\d*\w*";                        
            ValueListHandler valueListHandler = RestHandler.Acquire<ValueListHandler>(HttpContext);
            dynamic parsed = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (Regex.Matches(json, external_id).Count > 0)
            {
                foreach (dynamic rule in parsed.rules)
                {
                    foreach (dynamic rulecondition in rule)
                    {
                        var list = rulecondition.First["properties"];
                        if (list != null)
                        {
                            foreach (var item in list)
                            {
                                var matches = Regex.Matches(item.ToString(), external_id);
                                if (matches.Count > 0)
                                {                                    
                                    try
                                    {
                                        int nr;
                                        string vl, itemIDWithexternalID;

                                        if (int.TryParse(((Newtonsoft.Json.Linq.JProperty)item).Name, out nr)) 
                                        {
                                            vl = this.GetPropertyDef(nr).ValueList.ToString();
                                        }
                                        else 
                                        {
                                            string propAlias = ((Newtonsoft.Json.Linq.JProperty)item).Name;
                                            var propID = GetPropertyDefIDByAlias(propAlias);
                                            vl = this.GetPropertyDef(propID).ValueList.ToString();                                            
                                        }                                        
                                        itemIDWithexternalID = matches[0].Value;                                    
                                        ValueListItem vListItem = valueListHandler.GetValueListItem(vl, itemIDWithexternalID);                                    
                                        dictionary.Add(itemIDWithexternalID, vListItem.ID);                                        
                                    }
                                    catch (Exception te)
                                    {}                      
                                    
                                }
                            }
                        }
                        
                    }
                }
            }
            
            return dictionary;
        }

        private Dictionary<string, object> GetValueListItemIDFromGuid(string json)
        {   
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            var pattern = @"(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}";                                                      
            MatchCollection rx = Regex.Matches(json, pattern);
            foreach (var match in rx)
            {
                string guids = match.ToString().ToUpper();
                if (dictionary.ContainsKey(guids.Replace("{", "").Replace("}", "")))
                {
                    continue;
                }                
                int? vaultItemID = null;
                if (!guids.StartsWith("{")) { guids = "{" + guids; }
                if (!guids.EndsWith("}")) { guids = guids + "}"; }
                try
                {
                    ObjID objID = LogicContext.Vault.ObjectOperations.GetObjIDByGUID(guids);
                    if (objID != null) { vaultItemID = new int?(objID.ID); }
                }
                catch (Exception e1)
                {
                }
                guids = guids.Replace("{", "");
                guids = guids.Replace("}", "");
                if (vaultItemID != null)
                {
                    dictionary.Add((guids).ToString(), vaultItemID);
                }

            }
            return dictionary;
        }

        private Dictionary<string, Dictionary<string, object>> GetAlias (string json)
        {
            Dictionary<string, Dictionary<string, object>> Alias = new Dictionary<string, Dictionary<string, object>>();

            string[] ruleTypes = { "filter", "behavior" };

            Newtonsoft.Json.Linq.JObject parsed = Newtonsoft.Json.Linq.JObject.Parse(json);
                        

            if (parsed["rules"] != null)
            {
                for (int i = 0; i < parsed["rules"].Count(); i++)
                {
                    Newtonsoft.Json.Linq.JObject singleRule = (Newtonsoft.Json.Linq.JObject)parsed["rules"][i];

                    foreach (var ruleType in ruleTypes)
                    {
                        try
                        {
                            if (singleRule[ruleType] != null)
                            {
                                Newtonsoft.Json.Linq.JObject filter = (Newtonsoft.Json.Linq.JObject)singleRule[ruleType];                                                               
                                GetAliasAndID(filter, Alias);
                            }
                        }
                        catch (Exception e)
                        {
                        }


                    }

                }
            }

            return Alias;
        }

        private void GetAliasAndID(Newtonsoft.Json.Linq.JObject rule, Dictionary<string, Dictionary<string, object>> Alias)
        {
            string[] filterTypes = { "class", "objecttype", "properties", "event", "valuelists", "customplaceholders" };
            foreach (string type in filterTypes)
            {
                try
                {
                    if (rule[type] == null)
                    {
                        continue;
                    }

                    if (type == "properties")
                    {
                        Newtonsoft.Json.Linq.JObject props = (Newtonsoft.Json.Linq.JObject)rule[type];
                        processProperty(type, props, Alias);
                    }
                    else if (type == "event")
                    {                        
                        Newtonsoft.Json.Linq.JObject evt = (Newtonsoft.Json.Linq.JObject)rule[type];
                        processProperty("properties", evt, Alias);
                    }
                    else if (type == "customplaceholders")
                    {
                        Newtonsoft.Json.Linq.JObject evt = (Newtonsoft.Json.Linq.JObject)rule[type];                        
                        try
                        {
                            foreach (Newtonsoft.Json.Linq.JProperty jsonPart in evt.Properties())
                            {
                                Newtonsoft.Json.Linq.JObject cusPlaceHolder = (Newtonsoft.Json.Linq.JObject)evt[jsonPart.Name];
                                if (cusPlaceHolder.Type == Newtonsoft.Json.Linq.JTokenType.Object && cusPlaceHolder.HasValues)
                                {
                                    Newtonsoft.Json.Linq.JObject searchCondition = (Newtonsoft.Json.Linq.JObject)cusPlaceHolder["searchcondition"];
                                    if (searchCondition != null && searchCondition.HasValues)
                                    {
                                        GetAliasAndID(searchCondition, Alias);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        { }

                    }
                    else
                    {
                        processObject(type, rule[type], Alias);
                    }

                }
                catch (Exception e)
                {
                }
            }
        }

        private void processProperty(String prop, Newtonsoft.Json.Linq.JObject props, Dictionary<string, Dictionary<string, object>> Alias)
        {
            foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> jvalue in props)
            {
                string key = jvalue.Key;
                int val;

                if (int.TryParse(key, out val))
                {
                    if (val == 38 || val == 39)
                    {
                        switch (jvalue.Value.Type)                                                
                        {                            
                            case Newtonsoft.Json.Linq.JTokenType.Array:                                
                                Newtonsoft.Json.Linq.JArray jsonArray = (Newtonsoft.Json.Linq.JArray)jvalue.Value;
                                processArrayValue(key, jsonArray, Alias);
                                break;
                            case Newtonsoft.Json.Linq.JTokenType.Object:                                                        
                                processObjectValue(key, (Newtonsoft.Json.Linq.JObject)jvalue.Value, Alias);
                                break;
                            case Newtonsoft.Json.Linq.JTokenType.String:                                
                                processStringValue(key, (string)jvalue.Value, Alias);
                                break;
                            default:                                
                                throw new Exception("Invalid config");
                        }
                        continue;
                    }
                    
                }
                processStringValue(prop, key, Alias);
                processObject(prop, jvalue.Value, Alias);
            }
        }

        private void processObject(String prop, Newtonsoft.Json.Linq.JToken propItem, Dictionary<string, Dictionary<string, object>> Alias)
        {

            switch (propItem.Type)
            {
                
                case Newtonsoft.Json.Linq.JTokenType.Array:
                    processArrayValue(prop, propItem.Value<Newtonsoft.Json.Linq.JArray>(), Alias);
                    break;
                case Newtonsoft.Json.Linq.JTokenType.Object:
                    processObjectValue(prop, (Newtonsoft.Json.Linq.JObject)propItem, Alias);
                    break;
                case Newtonsoft.Json.Linq.JTokenType.String:
                    processStringValue(prop, propItem.Value<String>(), Alias);
                    break;
                default:
                    break;
            }
        }

        private void processObjectValue(String prop, Newtonsoft.Json.Linq.JObject value, Dictionary<string, Dictionary<string, object>> Alias)
        {
            string[] processKeys = { "value", "setvalue", "after", "content" };
            if (value != null && value.Type == Newtonsoft.Json.Linq.JTokenType.Object)
            {
                foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> jsonPart in value)
                {                     
                    if (prop == "valuelists")
                    {
                        processObject(prop, (Newtonsoft.Json.Linq.JToken)jsonPart.Key, Alias);
                        continue;
                    }
                    if (!processKeys.Contains(jsonPart.Key))
                    {
                        continue;
                    }
                    processObject(prop, jsonPart.Value, Alias);                    
                }
            }
        }

        private void processArrayValue(String prop, Newtonsoft.Json.Linq.JArray value, Dictionary<string, Dictionary<string, object>> Alias)
        {
            if (value.Type == Newtonsoft.Json.Linq.JTokenType.Array)
            {
                for (int j = 0; j < value.Count; j++)
                {
                    processObject(prop, value[j], Alias);
                }
            }
        }

        private void processStringValue(String prop, String value, Dictionary<string, Dictionary<string, object>> Alias)
        {
            int nr;
            if (!int.TryParse(value, out nr))
            {
                AddToDictionary(prop, value, null, Alias);
            }
            Regex r = new Regex(@"(?<=\{).*?(?=\})");
            Match m = r.Match(value);
            List<string> list = new List<string>();
            if (m.Success)
            {
                for (int i = 0; i < m.Groups.Count; i++)
                {
                    list.Add(m.Groups[i].Value);
                    AddToDictionary(prop, m.Groups[i].Value, null, Alias);
                }
            }
        }

        private void AddToDictionary(string prop, string value, string value2, Dictionary<string, Dictionary<string, object>> Alias)
        {
            
            int nr;
            if (int.TryParse(value, out nr))
            {
                return;
            }            

            try
            {
                if (prop == "38")
                {
                    prop = "workflow";
                }
                else if (prop == "39")
                {
                    prop = "workflowstate";
                }
               
                if (!Alias.ContainsKey(prop))
                {
                    Dictionary<string, object> propValue = new Dictionary<string, object>();
                    Alias.Add(prop, propValue);
                }

                if (!Alias[prop].ContainsKey(value))
                {
                    int id = -1;
                    if (prop == "class")
                    {
                        id = LogicContext.Vault.ClassOperations.GetObjectClassIDByAlias(value);
                    }
                    else if (prop == "objecttype")
                    {
                        id = LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByAlias(value);
                    }
                    else if (prop == "valuelists")
                    {
                        id = LogicContext.Vault.ValueListOperations.GetValueListIDByAlias(value);
                    }
                    else if (prop == "properties")
                    {
                        id = LogicContext.Vault.PropertyDefOperations.GetPropertyDefIDByAlias(value);
                    }
                    else if (prop == "workflow")
                    {
                        id = LogicContext.Vault.WorkflowOperations.GetWorkflowIDByAlias(value);
                    }
                    else if (prop == "workflowstate")
                    {
                        id = LogicContext.Vault.WorkflowOperations.GetWorkflowStateIDByAlias(value);
                    }
                    if (id != -1)
                    {
                        Alias[prop][value] = id;
                    }
                    else
                    {
                        id = LogicContext.Vault.ClassOperations.GetObjectClassIDByAlias(value);
                        if (id != -1)
                        {
                            if (!Alias.ContainsKey("ValueListItem"))
                            {
                                Dictionary<string, object> propValue = new Dictionary<string, object>();
                                Alias.Add("ValueListItem", propValue);
                            }
                            Alias["ValueListItem"][value] = id;                            
                        }
                    }                                        
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>Get named values.</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/namedvalues/:NamedValueType</resource>
        /// <example>~/example/vault/namedvalues/3</example>
        /// <example>Request Body:
        /// ns=M-Files.Example.Describers</example>
        /// <param name="NamedValueType" type="path">:NamedValueType= <see cref="MFilesAPI.MFNamedValueType">NamedValueType</see></param>
        /// <param name="Namespace" type="form">:Namespace= Namespace</param>
        /// <example>~/example/vault/namedvalues/3?ns=M-Files.Example.Describers</example>
        /// <method>GET</method>
        /// <resource>/REST/vault/namedvalues/:NamedValueType</resource>
        /// <example>~/example/vault/namedvalues/3</example>
        /// <returns>An array of NamedValue objects</returns>
        [RestMethod(@"/vault/namedvalues/(type)", Method = "POST")]
        public Object GetNamedValues(string NamedValueType, string Namespace)
        {
            List<NamedValue> values = new List<NamedValue>();

            // Parse and check Named Value Type.
            int namedValueTypeInt = Parser.ParseInteger(NamedValueType, "NamedValueType");
            if (!Enum.IsDefined(typeof(MFNamedValueType), namedValueTypeInt))
            {
                throw new ArgumentException(NamedValueType + " must be a valid MFNamedValueType.");
            }

            MFilesAPI.NamedValues namedValues = LogicContext.Vault.NamedValueStorageOperations.GetNamedValues((MFNamedValueType)namedValueTypeInt, Namespace);
            if (namedValues != null)
            {
                foreach (string key in namedValues.Names)
                {
                    String Svalue = (namedValues[key] != null) ? namedValues[key].ToString() : "";
                    values.Add(new NamedValue { Name = key, Value = Svalue });
                }
                return values.ToArray();
            }
            else return null;
        }

        /// <summary>Set named values.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/namedvalues/:NamedValueType/:Namespace</resource>
        /// <example>~/example/vault/namedvalues/3/M-Files.Example.Describers?name=path&amp;value=~/describer/</example>
        /// <param name="NamedValueType" type="path">:NamedValueType= <see cref="MFilesAPI.MFNamedValueType">NamedValueType</see></param>
        /// <param name="Namespace" type="path">:Namespace= Namespace</param>
        /// <param name="name" type="form">:Name= Name</param>
        /// <param name="value" type="form">:Value= Value</param>
        /// <returns>NamedValues object</returns>
        [RestMethod(@"/vault/namedvalues/(type)/(:ns)", Method = "PUT")]
        public void SetNamedValues(string NamedValueType, string Namespace, NamedValue[] namedValues)
        {
            if (namedValues != null && namedValues.Length > 0)
            {
                NamedValues values = new NamedValuesClass();
                
                // Parse and check Named Value Type.
                int namedValueTypeInt = Parser.ParseInteger(NamedValueType, "NamedValueType");
                if (!Enum.IsDefined(typeof(MFNamedValueType), namedValueTypeInt))
                {
                    throw new ArgumentException(NamedValueType + " must be a valid MFNamedValueType.");
                }

                // Parse input values
                for (int i = 0; i < namedValues.Length; i++)
                {
                    values[namedValues[i].Name] = namedValues[i].Value.Trim('~');
                }

                LogicContext.Vault.NamedValueStorageOperations.SetNamedValues((MFNamedValueType)namedValueTypeInt, Namespace, values);

            }
            else throw new ArgumentException("value  must be a valid NamedValue.");
        }

        /// <summary>Remove named values.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/removenamedvalues/:NamedValueType/:Namespace</resource>
        /// <example>~/example/vault/removenamedvalues/3/M-Files.Example.Describers?names=eula&amp;names=path</example>
        /// <param name="NamedValueType" type="path">:NamedValueType= <see cref="MFilesAPI.MFNamedValueType">NamedValueType</see></param>
        /// <param name="Namespace" type="path">:Namespace= Namespace</param>
        /// <param name="names" type="form">:Names= Names</param>
        /// <returns>NamedValues object</returns>
        [RestMethod(@"/vault/removenamedvalues/(type)/(:ns)", Method = "PUT")]
        public void RemoveNamedValues(string NamedValueType, string Namespace, string[] names)
        {
            if (names != null && names.Length > 0)
            {
               Strings stringValues = new StringsClass();

                // Parse input values
                for (int i = 0; i < names.Length; i++)
                {
                    stringValues.Add(i, names[i]);
                }

                // Parse and check Named Value Type.
                int namedValueTypeInt = Parser.ParseInteger(NamedValueType, "NamedValueType");
                if (!Enum.IsDefined(typeof(MFNamedValueType), namedValueTypeInt))
                {
                    throw new ArgumentException(NamedValueType + " must be a valid MFNamedValueType.");
                }

                LogicContext.Vault.NamedValueStorageOperations.RemoveNamedValues((MFNamedValueType)namedValueTypeInt, Namespace, stringValues);

            }
            else throw new ArgumentException("NamedValueNames must be a valid NamedValue names.");
        }

        /// <summary>Get vault object class ID.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objectclass/:alias/id</resource>
        /// <example>~/example/vault/objectclass/M-Files.Admin.Deliverables.Document/id</example>
        /// <param name="alias" type="path">:alias= Object Class Alias</param>
        /// <returns>Integer: Object Class ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objectclass/(:alias)/id")]
        public int GetObjectClassIDByAlias(string alias)
        {
            return LogicContext.Vault.ClassOperations.GetObjectClassIDByAlias(alias);
        }

        /// <summary>Get vault object class object.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objectclass/:id</resource>
        /// <example>~/example/vault/objectclass/90</example>
        /// <param name="id" type="path">:id= Integer: Object Class ID</param>
        /// <returns><see cref="BriviNor.Structs.ObjectClass">ObjectClass</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objectclass/(id)", Deprecated=true)]
        public ObjectClass GetObjectClass(string id)
        {
            return LogicContext.Vault.WithSessionInfo(s => new ObjectClass(LogicContext.Vault.ClassOperations.GetObjectClass(int.Parse(id)), s));
        }

        /// <summary>Get vault object class object.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objectclass</resource>
        /// <example>~/example/vault/objectclass</example>
        /// <returns><see cref="BriviNor.Structs.ObjectClass">ObjectClass[]</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objectclass")]
        public ObjectClass[] GetAllObjectClasses()
        {
            MFilesAPI.Vault vault = LogicContext.Vault;
            List<ObjectClass> classList = new List<ObjectClass>();
            
            MFilesAPI.ObjectClasses mfClasses = LogicContext.Vault.ClassOperations.GetAllObjectClasses();

            // Convert to array returned by web services.
            MFilesAPI.SessionInfo session = vault.SessionInfo;
            foreach (MFilesAPI.ObjectClass @class in mfClasses)
            {
                classList.Add(new ObjectClass(@class, session));
                // The primitive's value is copied, so we can release COM right away
                if (Marshal.IsComObject(@class)) Marshal.ReleaseComObject(@class);
            }
            // Not expecting subfunctions that would change session info -> we can release the session context.
            if (Marshal.IsComObject(session)) Marshal.ReleaseComObject(session);
            return classList.ToArray();
        }

        /// <summary>Get vault named acl alias.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/namedacl/:alias/id</resource>
        /// <example>~/example/vault/namedacl/0/id</example>
        /// <param name="alias" type="path">:alias= AccessControlList ID</param>
        /// <returns><see cref="BriviNor.Structs.NamedACL">NamedACL</see></returns>
        [RestMethod(@"/vault/namedacl/(:alias)/id")]
        public int GetNamedACLIDByAlias(string alias)
        {
            return LogicContext.Vault.NamedACLOperations.GetNamedACLIDByAlias(alias);
        }

        /// <summary>Get vault object class.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/namedacl/:id</resource>
        /// <example>~/example/vault/namedacl/0</example>
        /// <param name="id" type="path">:id= Integer: AccessControlList ID</param>
        /// <returns><see cref="BriviNor.Structs.NamedACL">NamedACL</see></returns>
        [RestMethod(@"/vault/namedacl/(id)")]
        public NamedACL GetNamedACL(string id)
        {
            return new NamedACL(LogicContext.Vault.NamedACLOperations.GetNamedACL(int.Parse(id)));
        }

        /// <summary>Changes the permissions of a specific vault object version to a NamedACL and potentially cascades changes to descendants. 
        /// Changes to objects' permissions can be tracked by registering an Event on MFEventType.MFEventTypeVaultOperationExtension and using ObjectSecurityChange argument.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/objects/nacl/:type/:objectid/:version/:changeAllVersions/:id</resource>
        /// <example>~/example/vault/objects/0/4/-1/true/0/nacl</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = String: Object ID</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="changeAllVersions" type="path">:changeAllVersions = Boolean: Apply the same permission changes to all versions of the object,  as well as all of its sub objects</param>
        /// <param name="id" type="path">:id = Integer: NamedACL ID. Provided named ACL will be applied to all versions of the object if changeAllVersions is set, otherwise just to the specified version.</param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersion">objectVersion</see> object</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_CONTAINS_MISSING_DOUBLE_TAG" />
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/(bool:changeAllVersions)/(id)/nacl", Method = "PUT")]
        public ObjectVersion ChangePermissionsToNamedACL(string typeID, string objectID, string version, string changeAllVersions, string naclID)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return new ObjectVersion(LogicContext.Vault.ObjectOperations.ChangePermissionsToNamedACL(objVer, Convert.ToInt32(naclID), Convert.ToBoolean(changeAllVersions)));
        }

        /// <summary>Gets the path of the given file version so that it is checked out to the default view folder and the latest one can be assured.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/files/pathindefaultview/:type/:objectid/:version/:file/:version</resource>
        /// <example>~/example/vault/files/0/4/-1/76-819/-2/pathindefaultview</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="fileID" type="path">:file = Integer: File ID</param>
        /// <param name="fileVer" type="path">:version = Integer: File Version Number</param>
        /// <param name="latestBehaviour" type="query"> latestBehaviour = Integer: <see cref="BriviNor.MFLatestSpecificBehaviour"> MFLatestSpecificBehaviour </see> </param>
        /// <param name="updateFromServer" type="query"> updateFromServer = Boolean </param>
        /// <returns>A string: Path of the checked out file</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_LATEST_SPECIFIC_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_FILE_CHECK_OUT_FAILED" />
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_VERSION_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_FILE_CAN_NOT_BE_ACCESSED" />
        /// </error-codes>
        [RestMethod(@"/vault/files/(type)/(objectid)/(version)/(file)/(version)/pathindefaultview")]
        public string GetPathInDefaultView(string type, string objectID, string version, string fileID, string fileVer)
        {
            MFLatestSpecificBehavior latestBehaviourEnum = (MFLatestSpecificBehavior)int.Parse(GetParameter("latestBehaviour", "3"));
            bool getFilesFromServer = bool.Parse(GetParameter("updateFromServer", "false"));
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            FileVer file = Parser.GetFileVer(fileID, fileVer);
            return LogicContext.Vault.ObjectFileOperations.GetPathInDefaultViewEx2(objVer, file, latestBehaviourEnum, getFilesFromServer);
        }

        /// <summary>Adds an empty file to the vault.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/files/emptyfile:type/:objectid/:version/:filename</resource>
        /// <example>~/example/vault/files/0/4/-1/emptyfile</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="filename" type="path">:filename = String: File Name</param>
        /// <returns>an array of <see cref="BriviNor.Structs.ObjectFile">ObjectFile</see> objects</returns>
        [RestMethod(@"/vault/files/(type)/(objectid)/(version)/emptyfile", Method = "PUT")]
        public BriviNor.Structs.FileVer AddEmptyFile(string type, string objectID, string version, string fileName)
        {
            return RestHandler.Acquire<FileHandler>(HttpContext.Current).AddEmptyFile(type, objectID, version, fileName);
        }

        /// <summary>Upload a dataURI to a file.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/files/:type/:objectid/:version/:file/:version/uploadfromdatauri</resource>
        /// <example>~/example/vault/files/0/4/-1/76-818/-2/pathindefaultview</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="fileID" type="path">:file = Integer: File ID</param>
        /// <param name="fileVer" type="path">:version = Integer: File Version Number</param>
        /// <param name="dataURI" type="form">:dataURI = String: URI encoded file content</param>
        /// <returns>an array of <see cref="BriviNor.Structs.ObjectFile">ObjectFile</see> objects</returns>
        [RestMethod(@"/vault/files/(type)/(objectid)/(version)/(file)/(version)/uploadfromdatauri", Method = "PUT")]
        public void UploadFromDataURI(string type, string objectID, string version, string fileID, string fileVer, string dataURI)
        {
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            FileVer file = Parser.GetFileVer(fileID, fileVer);
            LogicContext.Vault.ObjectFileOperations.UploadFromDataURIEx(objVer, file, dataURI);
        }

        /// <summary>Gets all the files of a given object version.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/files/:type/:objectid/:version</resource>
        /// <example>~/example/vault/files/0/4/-1</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <returns>an array of <see cref="BriviNor.Structs.ObjectFile">ObjectFile</see> objects</returns>
        [RestMethod(@"/vault/files/(type)/(objectid)/(version)", Deprecated = true)]
        public BriviNor.Structs.ObjectFile[] GetFiles(string type, string objectID, string version)
        {
            List<BriviNor.Structs.ObjectFile> retList = new List<BriviNor.Structs.ObjectFile>();
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);

            foreach (MFilesAPI.ObjectFile file in LogicContext.Vault.ObjectFileOperations.GetFiles(objVer))
            {
                retList.Add(new BriviNor.Structs.ObjectFile(file));
            }
            return retList.ToArray();
        }

        /// <summary>Gets the object version information and the properties of a given object version.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/versionandproperties/:type/:objectid/:version/:updateFromServer</resource>
        /// <example>~/vault/objects/versionandproperties/0/4/6/false</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object ID</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="updateFromServer" type="path">:updateFromServer = Boolean: Values will be fetched from the server, in case of an online vault</param>
        /// <returns>An object including an <see cref="BriviNor.Structs.ObjectVersion">ObjectVersion</see> object and an array of <see cref="BriviNor.Structs.PropertyValue">PropertyValue</see> objects</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/(bool:updateFromServer)/versionandproperties", Deprecated = true)]
        public ObjectVersionAndProperties GetObjectVersionAndProperties(string type, string objectID, string version, string updateFromServer)
        {
            //boolean is false if updateFromServer is not defined
            bool changeTempLoc = (!string.IsNullOrWhiteSpace(updateFromServer)) && Boolean.Parse(updateFromServer); 
            ObjVer objVer = Parser.GetObjVer(type, objectID, version, true);
            return new ObjectVersionAndProperties(LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, changeTempLoc));
        }

        /// <summary>Gets the latest version of an object with the permitted object versions</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/:version/:updateFromServer</resource>
        /// <example>~/example/vault/objects/0/4/objver/latest</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="allowCheckedOut" type="query">allowCheckedOut = Boolean</param>
        /// <param name="updateFromServer" type="query">updateFromServer = Boolean</param>
        /// <returns>an <see cref="BriviNor.Structs.ObjVer">ObjVer</see> object corresponding to the latest version of the object to the current user for the desired objectID.</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/objver/latest")]
        public BriviNor.Structs.ObjVer GetLatestObjVer(string type, string objectID)
        {
            bool allowCheckedOut = Boolean.Parse(GetParameter("allowCheckedOut", "true")); 
            bool updateFromServer = Boolean.Parse(GetParameter("updateFromServer", "false")); 
            ObjID objID = Parser.GetObjID(type, objectID);
            return new BriviNor.Structs.ObjVer(LogicContext.Vault.ObjectOperations.GetLatestObjVer(objID, allowCheckedOut, updateFromServer));
        }

        /// <summary>Gets the object info of a given object version.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/info/:type/:objectid/:version/:updateFromServer</resource>
        /// <example>~/vault/objects/info/0/4/6/objver</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object ID</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="updateFromServer" type="path">:updateFromServer = Boolean</param>
        /// <returns>an <see cref="BriviNor.Structs.ObjectVersion">ObjectVersion</see> object</returns>
        [RestMethod(@"/vault/objects/info/(type)/(objectid)/(version)/objver")]
        public ObjectVersion GetObjectInfo(string type, string objectID, string version)
        {
            bool updateFromServer = Boolean.Parse(GetParameter("updateFromServer", "false")); 
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            return new ObjectVersion(LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), updateFromServer));
        }

        /// <summary>Gets the MFiles URL for an object</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/:version/:mfilesurl</resource>
        /// <example>~/vault/objects/0/4/6/mfilesurl</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object ID</param>
        /// <param name="specificVersion" type="path">:version = Boolean: A URL that specifies the exact object version or a floating URL that points to the latest object version knowledge</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <param name="urlType" type="query">:urlType = MFilesURLType21 enumerated Constants</param>
        /// <returns>Returns the specified URL types for given object.</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/mfilesurl")]
        public string GetMFilesURLForObject(string type, string objectID, string version)
        {
            MFilesURLType urlType = (MFilesURLType)int.Parse(GetParameter("urlType", "0"));
            bool specificVersion = Boolean.Parse(GetParameter("specificVersion", ""));
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            return LogicContext.Vault.ObjectOperations.GetMFilesURLForObjectEx(objVer, specificVersion, urlType);
        }

        /// <summary>Deletes an object with permissions and other checks applied.</summary>
        /// <method>DELETE</method>
        /// <resource>/REST/vault/objects/:type/:objectid</resource>
        /// <example>~/example/vault/objects/0/4/remove </example>
        /// <param name="type" type="path">:type = Integer: Object ID of type</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object ID</param>
        /// <returns>an <see cref="BriviNor.Structs.ObjectVersion">ObjectVersion</see> object</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/remove", Method = "DELETE", Deprecated = true)]
        public ObjectVersion DeleteObject(string type, string objectID)
        {
            return RestHandler.Acquire<ObjectHandler>(HttpContext.Current).DeleteObject(type, objectID);
        }

        /// <summary>Adds an object to the favorites of the current user.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/objects/addtofavorites</resource>
        /// <example>~/example/vault/objects/addtofavorites</example>
        /// <param name="objID" type="json">objID = <see cref="BriviNor.Structs.ObjID">ObjID</see></param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> Object</returns>
        [RestMethod(@"/vault/objects/addtofavorites", Method = "PUT", Deprecated = true)]
        public ObjectVersionAndProperties AddToFavorites(BriviNor.Structs.ObjID objID)
        {
            return new ObjectVersionAndProperties(LogicContext.Vault.ObjectOperations.AddFavorite(objID.toMFType()));
        }

        /// <summary>Removes an object from the favorites of the current user.</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/objects/removefromfavorites</resource>
        /// <example>~/example/vault/objects/removefromfavorites</example>
        /// <param name="objID" type="json">objID = <see cref="BriviNor.Structs.ObjID">ObjID</see></param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> Object</returns>
        [RestMethod(@"/vault/objects/removefromfavorites", Method = "PUT", Deprecated = true)]
        public ObjectVersionAndProperties RemoveFromFavorites(BriviNor.Structs.ObjID objID)
        {
            return new ObjectVersionAndProperties(LogicContext.Vault.ObjectOperations.RemoveFavorite(objID.toMFType()));
        }

        /// <summary>Get the permissions of a given object version</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/:version/permissions</resource>
        /// <example>~/example/vault/objects/0/4/-1/permissions</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="version" type="path">:version = Integer: Object Version Number</param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionPermissions">ObjectVersionPermissions</see> Object</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/permissions", Deprecated = true)]
        public ObjectVersionPermissions GetObjectPermissions(string type, string objectID, string version)
        {
            return RestHandler.Acquire<ObjectHandler>(HttpContext.Current).GetObjectVersionPermissions(type, objectID, version);
        }

        /// <summary>Check out an object</summary>
        /// <method>PUT</method>
        /// <resource>/REST/vault/objects/:type/:objectid/checkout</resource>
        /// <example>~/example/vault/objects/0/4/checkout</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="state" type="query">state = Boolean: Object is checked out or not</param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> Object</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/checkout", Method = "PUT", Deprecated = true)]
        public ObjectVersion CheckOut(string type, string objectID, bool state)
        {
            return RestHandler.Acquire<ObjectHandler>(HttpContext.Current).SetCheckedOut(type, objectID, state);
        }

        /// <summary>Get ObjID from GUID.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:GUID/id</resource>
        /// <example>~/example/vault/objects/cd612a28-62e4-47ed-9ddd-12d10ba7393b/id</example>
        /// <param name="objectGUID" type="path">:GUID= GUID</param>
        /// <returns>ObjID object.</returns>
        [RestMethod(@"/vault/objects/(:objectGUID)/id")]
        public BriviNor.Structs.ObjID GetObjIDByGUID(string objectGUID)
        {
            return new BriviNor.Structs.ObjID(LogicContext.Vault.ObjectOperations.GetObjIDByGUID(objectGUID));
        }

        /// <summary>Check the latest version of the object.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/:allowCheckedOut/:udpateFromServer/latestobjectversionandproperties</resource>
        /// <example>~/example/vault/objects/0/4/false/true/latestobjectversionandproperties</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <param name="allowCheckedOut" type="path">:allowCheckedOut = Boolean</param>
        /// <param name="updateFromServer" type="path">:updateFromServer = Boolean</param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> Object</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(bool:allowCheckedOut)/(bool:udpateFromServer)/latestobjectversionandproperties", Deprecated = true)]
        public ObjectVersionAndProperties GetLatestObjectVersionAndProperties(string type, string objectID, string allowCheckedOut, string updateFromServer)
        {
            //boolean is false if updateFromServer is not defined
            bool changeTempLoc = (!string.IsNullOrWhiteSpace(updateFromServer)) && Boolean.Parse(updateFromServer);
            ObjID objID = Parser.GetObjID(type, objectID);
            return new ObjectVersionAndProperties(LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objID, Boolean.Parse(allowCheckedOut), changeTempLoc));
        }


        /// <summary>Check if an object is checked-out.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/checkedout</resource>
        /// <example>~/example/vault/objects/0/4/checkedout</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object Version Number</param>
        /// <returns>Boolean: true for checked-out</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/checkedout")]
        public bool IsObjectCheckedOut(string type, string objectID)
        {
            var objID = Parser.GetObjID(type, objectID);
            return LogicContext.Vault.ObjectOperations.IsObjectCheckedOut(objID, false);
        }

        /// <summary>Get vault object user group id.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:alias/getusergroupidbyalias</resource>
        /// <example>~/example/vault/objects/M-Files.Builtin.UserGroup.SystemAdministrators/getusergroupidbyalias</example>
        /// <param name="alias" type="path">:alias= User Group Alias</param>
        /// <returns>Integer: Object User Group ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.USER_GROUP_ID_BY_ALIAS_FAILED" />
        /// </error-codes>
        [RestMethod(@"/vault/objects/(:alias)/getusergroupidbyalias")]
        public int GetUserGroupIDByAlias(string alias)
        {
            return LogicContext.Vault.UserGroupOperations.GetUserGroupIDByAlias(alias);
        }

        /// <summary>Gets the object ver, properties and file ver infos for multiple <see cref="BriviNor.Structs.ObjVer">ObjVer</see> items</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/objects/:latest/:allowcheckout/:allowmissing/multipleobjectversionandproperties</resource>
        /// <example>~/example/vault/objects/true/true/false/multipleobjectversionandproperties</example>
        /// <param name="latestVersions" type="query">latestVersions = Boolean</param>
        /// <param name="allowCheckedOut" type="query">allowCheckedOut = Boolean</param>
        /// <param name="allowMissingObjectVersions" type="query">allowMissingObjectVersions = Boolean</param>
        /// <param name="objVers" type="json">objVers = an array of objVers <see cref="BriviNor.Structs.ObjVer">ObjVer</see></param>
        /// <returns>an array of <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see>.</returns>
        /// <example>Request body (JSON):
        /// [
        ///     { "objectVersions":[
        ///         {"ID":0,"Type":0,"Version":4},
        ///         {"ID":0,"Type":0,"Version":3},
        ///         {"ID":0,"Type":0,"Version":2},
        ///         {"ID":0,"Type":0,"Version":1}],
        ///     "propertyDefs":[
        ///         0],
        ///     "valueListItems":[
        ///         {"propertyDef":0,"item":"Default item"},
        ///         {"propertyDef":38,"item":"Workflow item"}],
        ///     "files":[
        ///         {"fileID":0,"version":4},
        ///         {"fileID":0,"version":3},
        ///         {"fileID":0,"version":2},
        ///         {"fileID":0,"version":1}
        ///         ]
        /// }]</example>
        [RestMethod(@"/vault/objects/(bool:latest)/(bool:allowcheckout)/(bool:allowmissing)/multipleobjectversionandproperties", Method = "POST")]
        public ObjectVersionAndProperties[] GetObjectVersionAndPropertiesofMultipleObjects(string latestVersions, string allowCheckedOut, string allowMissingObjectVersions, List<BriviNor.Structs.ObjVer> objVers)
        {
            List<ObjectVersionAndProperties> ret = new List<ObjectVersionAndProperties>();
            foreach (MFilesAPI.ObjectVersionAndProperties item in LogicContext.Vault.ObjectOperations.GetObjectVersionAndPropertiesOfMultipleObjects(BriviNor.Structs.ObjVer.ParseCollection(objVers.ToArray()), Boolean.Parse(latestVersions), Boolean.Parse(allowCheckedOut), Boolean.Parse(allowMissingObjectVersions), false))
            {
                ret.Add(new ObjectVersionAndProperties(item));
            }
            return ret.ToArray();
        }

        /// <summary>Gets whether the object matches the search conditions and thus would it be found in search</summary>
        /// <method>POST</method>
        /// <resource>/vault/objects/:type/:objectid/:version/matchessearchconditions</resource>
        /// <example>~/example/vault/objects/0/1000001/2/matchessearchconditions</example>
        /// <param name="type" type="path">type = Integer</param>
        /// <param name="objectID" type="path">objectid = Integer</param>
        /// <param name="version" type="path">version = Integer</param>
        /// <param name="SCs" type="json">array of <see cref="BriviNor.Structs.SearchCondition">SearchCondition</see>'s</param>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/matchessearchconditions", Method = "POST")]
        public bool MatchesSearchConditions(string type, string objectID, string version, SearchCondition[] SCs)
        {
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            int iterator = 0;
            SearchConditions searchConditions = new SearchConditionsClass();
            foreach (var sc in SCs)
            {
                searchConditions.Add(iterator++,sc.ToMFType());
            }
            return LogicContext.Vault.ObjectOperations.MatchesSearchConditions(objVer, searchConditions);
        }

        /// <summary>Gets whether the provided ObjVer matches the conditions. The extended parameters include the relationship search settings in settings.searchMode</summary>
        /// <method>POST</method>
        /// <resource>/vault/objects/matchessearchconditionsex</resource>
        /// <param name="extendedSearchConditions" type="json">
        /// <list type="property">
        /// <item><term>objectVersion</term><description> <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> </description></item>
        /// <item><term>searchConditions</term><description> array of <see cref="BriviNor.Structs.SearchCondition">SearchCondition</see> </description></item>
        /// <item><term>propertyValues</term><description>array of <see cref="BriviNor.Structs.PropertyValue">PropertyValue</see></description></item>
        /// <item><term>objectVersionAndPropertiesOfMultipleObjects</term><description>array of <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see></description></item>
        /// </list>
        /// </param>
        /// <example>
        /// <code lang="JavaScript">  
        /// var postObject = [
        ///                 {   "objectVersion": { <br/>
        ///                         "objVer": { "ID": 0,"Type": 0,"Version": 2 },<br/>
        ///                         "properties": [{ "propertyDef": 0,"typedValue": {"dataType": 1,"value": "Example, Inc.","displayValue": "Example, Inc."}}],<br/>
        ///                         "displayID": "Example, Inc.0010" <br/>
        ///                     },<br/>
        ///                     "searchConditions": [{ "expression": { "dataFunctionType": 11,"dataStatusValueType": 1},"conditionType": 3,"typedValue": { "dataType": 9,"value": "26.11.2014 9:50:15"}}],<br/>
        ///                     "propertyValues": [{"propertyDef": 0,"typedValue": {"dataType": 1,"value": "Example, Inc."}}, {"propertyDef": 21,"typedValue": {"dataType": 1}}],<br/>
        ///                     "objectVersionAndPropertiesOfMultipleObjects": []<br/>
        ///                 }];
        /// </code>
        /// </example>
        [RestMethod(@"/vault/objects/matchessearchconditionsex", Method = "POST")]
        public bool MatchesSearchConditionsEx(ExtendedSearchConditions extendedSearchConditions)
        {
            ObjVer objVer = extendedSearchConditions.objectVersion.ObjVer.toMFType();

            MFilesAPI.ObjectVersion objVersion = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), false);

            int iterator = 0;
            SearchConditions searchConditions = new SearchConditionsClass();
            foreach (var sc in extendedSearchConditions.searchConditions)
            {
                searchConditions.Add(iterator++, sc.ToMFType());
            }

            PropertyValues propertyValues = PropertyValue.ParseProperties(extendedSearchConditions.propertyValues);

            ObjVers oVers = BriviNor.Structs.ObjVer.ParseCollection(extendedSearchConditions.objectVersionAndPropertiesOfMultipleObjects.Select(objVerAndProp => objVerAndProp.ObjectVersion.ObjVer).ToArray());
            MFilesAPI.ObjectVersionAndPropertiesOfMultipleObjects objectVersionAndPropertiesOfMultipleObjects = LogicContext.Vault.ObjectOperations.GetObjectVersionAndPropertiesOfMultipleObjects(oVers, true, true, false, false);

            return LogicContext.Vault.ObjectOperations.MatchesSearchConditionsEx(objVersion, searchConditions, propertyValues, objectVersionAndPropertiesOfMultipleObjects);
        }

        /// <summary>Set a property to an object</summary>
        /// <method>PUT</method>
        /// <resource>/vault/objects/:type/:objectid/:version/property</resource>
        /// <example>~/example/vault/objects/0/47/-1/property</example>
        /// <param name="type" type="path">type = Integer</param>
        /// <param name="objectID" type="path">objectid = Integer</param>
        /// <param name="version" type="path">version = Integer</param>
        /// <param name="pv" type="json">name/value pair suiting the <see cref="BriviNor.Structs.PropertyValue">PropertyValue</see> -structure</param>
        /// <returns>An <see cref="BriviNor.Structs.ObjectVersionAndProperties">ObjectVersionAndProperties</see> Object</returns>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/property", Method = "PUT")]
        public ObjectVersionAndProperties SetProperty(string type, string objectID, string version, PropertyValue pv)
        {
            ObjVer objVer = Parser.GetObjVer(type, objectID, version);
            MFilesAPI.PropertyValue pvMF = pv.toMFType();
            return new ObjectVersionAndProperties(LogicContext.Vault.ObjectPropertyOperations.SetProperty(objVer, pvMF));
        }

    
        /// <summary>Gets the properties of multiple <see cref="BriviNor.Structs.ObjVer">ObjVer</see> items</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/objects/getpropertiesofmultipleobjects</resource>
        /// <example>~/example/vault/objects/getpropertiesofmultipleobjects</example>
        /// <param name="objVers" type="json">objVers = an array of objVers <see cref="BriviNor.Structs.ObjVer">ObjVer</see></param>
        /// <returns>an array of arrays containing <see cref="BriviNor.Structs.PropertyValue">PropertyValues</see>.</returns>
        [RestMethod(@"/vault/objects/getpropertiesofmultipleobjects", Method = "POST", Deprecated = true)]
        public BriviNor.Structs.PropertyValue[][] GetPropertiesOfMultipleObjects(BriviNor.Structs.ObjVer[] objVers)
        {
            return RestHandler.Acquire<ObjectHandler>(HttpContext.Current).GetPropertiesOfMultipleObjects(objVers);
        }

        /// <summary>Finds objects from M-Files.</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/objects/search</resource>
        /// <returns>an <see cref="BriviNor.Structs.Results">Results</see> with ObjectVersion objects</returns>
        [RestMethod(@"/vault/objects/search", Method = "POST")]
        public Results<ObjectVersion> SearchForObjectsByConditions(SearchCondition[] SCs)
        {
            //Check for sort -parameter
            bool sortResults = Boolean.Parse(GetParameter("sortResults", "false"));

            //Check searchFlags -parameter
            MFSearchFlags searchFlags = (MFSearchFlags)Int32.Parse(GetParameter("searchFlags", ""));

            //Parse search conditions
            int index = 0;
            SearchConditions conditions = new SearchConditionsClass();
            foreach (SearchCondition condition in SCs)
            {
                //Convert search conditions to SearchConditions
                conditions.Add(index++, condition.ToMFType());
            }
 
            //Search for the objects with the given conditions
            ObjectSearchResults searchResult = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditions(conditions, searchFlags, sortResults);
            return new Results<ObjectVersion>(ObjectVersion.ParseVersions(searchResult.Cast<MFilesAPI.ObjectVersion>()), searchResult.MoreResults);
        }

        /// <summary>Finds objects from M-Files.</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/objects/searchEx</resource>
        /// <returns>an <see cref="BriviNor.Structs.Results">Results</see> with ObjectVersion objects</returns>
        [RestMethod(@"/vault/objects/searchEx", Method = "POST")]
        public Results<ObjectVersion> SearchForObjectsByConditionsEx(SearchCondition[] SCs)
        {

            //Check for sort -parameter
            bool sortResults = Boolean.Parse(GetParameter("sortResults", "false"));

            //Check searchFlags -parameter
            MFSearchFlags searchFlags = (MFSearchFlags)Int32.Parse(GetParameter("searchFlags", ""));

            int limit = Convert.ToInt32(GetParameter("limit", "500"));
            int timeout = Convert.ToInt32(GetParameter("timeout", "60"));

            //Parse search conditions
            int index = 0;
            SearchConditions conditions = new SearchConditionsClass();
            foreach (SearchCondition condition in SCs)
            {
                //Convert search conditions to SearchConditions
                conditions.Add(index++, condition.ToMFType());
            }

            //Search for the objects with the given conditions
            ObjectSearchResults searchResult = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditionsEx(conditions, searchFlags, sortResults, limit, timeout);
            return new Results<ObjectVersion>(ObjectVersion.ParseVersions(searchResult.Cast<MFilesAPI.ObjectVersion>()), searchResult.MoreResults);
        }

        /// <summary>Vault object type ID.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/type/:alias/id</resource>
        /// <example>~/example/vault/objects/type/M-Files.Example.Ticket/id</example>
        /// <param name="alias" type="path">:alias= Object Type Alias</param>
        /// <returns>Integer: Object Class ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objects/type/(:alias)/id")]
        public int GetObjectTypeIDByAlias(string alias)
        {
            return LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByAlias(alias);
        }

        /// <summary>Get vault object type</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type</resource>
        /// <example>~/example/vault/objects/0</example>
        /// <param name="type" type="path">:type= object type.</param>
        /// <returns><see cref="BriviNor.Structs.ObjType">ObjType</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objects/(type)")]
        public BriviNor.Structs.ObjType GetObjectType(string type)
        {
            ObjType objType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(int.Parse(type));
            return LogicContext.Vault.WithSessionInfo(s => new BriviNor.Structs.ObjType(objType, s));
        }

        /// <summary>Get vault object types.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects</resource>
        /// <example>~/example/vault/objects</example>
        /// <returns><see cref="BriviNor.Structs.ObjType">ObjType[]</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objects")]
        public BriviNor.Structs.ObjType[] GetObjectTypes()
        {         
            ObjTypes objTypes = LogicContext.Vault.ObjectTypeOperations.GetObjectTypes();
            MFilesAPI.SessionInfo session = LogicContext.Vault.SessionInfo;
            List<BriviNor.Structs.ObjType> objTypeList = new List<BriviNor.Structs.ObjType>();
            // Convert to array returned by web services.
            foreach (ObjType objType in objTypes)
            {
                objTypeList.Add(new BriviNor.Structs.ObjType(objType, session));
            }
            // Not expecting subfunctions that would change session info -> we can release the session context.
            if (Marshal.IsComObject(session)) Marshal.ReleaseComObject(session);
            return objTypeList.ToArray();
        }

        /// <summary>Get vault property propDef alias.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/properties/:alias/id</resource>
        /// <example>~/example/vault/properties/M-Files.Describers.Email.HadAttachments/id</example>
        /// <param name="alias" type="path">:alias= Property Def Alias</param>
        /// <returns>Integer: Property Def ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.PROPERTY_DEF_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/properties/(:alias)/id")]
        public int GetPropertyDefIDByAlias(string alias)
        {
            return LogicContext.Vault.PropertyDefOperations.GetPropertyDefIDByAlias(alias);
        }

        /// <summary>Get vault property propDef object.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/properties/propDefID</resource>
        /// <example>~/example/vault/properties/0</example>
        /// <param name="propDefID" type="path">:propDefID = Integer: Property Def ID</param>
        /// <returns><see cref="BriviNor.Structs.PropertyDef">PropertyDef</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.PROPERTY_DEF_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/properties/(propDefID)", Deprecated=true)]
        public BriviNor.Structs.PropertyDef GetPropertyDef(int propDefID)
        {
            MFilesAPI.PropertyDef mfPropDef = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propDefID);
            return LogicContext.Vault.WithSessionInfo(s => new BriviNor.Structs.PropertyDef(mfPropDef, s));
        }

        /// <summary>Search an object for a property.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/objects/:type/:objectid/:version/property/:alias</resource>
        /// <example>~/example/vault/objects/0/47/-1/property/M-Files.Describers.Email.MessageID</example>
        /// <param name="type" type="path">:type = Integer: Object type ID</param>
        /// <param name="objectID" type="path">:objectid = Integer: Object ID</param>
        /// <param name="version" type="path">:version = Integer: Object version</param>
        /// <param name="alias" type="path">:alias = Single Column String: Property Def Alias</param>
        /// <param name="returnNULLIfNotFound" type="query">:returnNULLIfNotFound = Boolean: return null if not found, default true</param>
        /// <returns><see cref="BriviNor.Structs.PropertyValue">PropertyValue</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.PROPERTY_IS_INVALID" />
        /// <error cref="ERROR_CODES.PROPERTY_VALUE_DATA_TYPE_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_TYPE_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_CLASS_IS_INVALID" />
        /// <error cref="ERROR_CODES.OBJECT_VERSION_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/objects/(type)/(objectid)/(version)/property/(:alias)")]
        public PropertyValue SearchForPropertyByAlias(string typeID, string objectID, string version, string alias)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true); //True: If version is virtual, throw
            MFilesAPI.ObjectVersionAndProperties objectInfo = null;
            if (objVer.IsLatest())
            {
                ObjID objID = objVer.ObjID;
                objectInfo = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objID, true, false);
            }
            else
            {
                objectInfo = LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);
            }
            //Check parameter
            bool returnNULLIfNotFound = GetBooleanParameter("returnNULLIfNotFound",true);
            
            return new PropertyValue(objectInfo.Properties.SearchForPropertyByAlias(LogicContext.Vault, alias, returnNULLIfNotFound));
        }

        /// <summary>Get a value list item.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/valuelistitem/valueListID/itemID</resource>
        /// <example>~/example/vault/valuelistitem/471/6</example>
        /// <param name="valueListID" type="path">valueListID = Integer: <see cref="BriviNor.Structs.ValueList.ID"> ValueList.ID </see></param>
        /// <param name="itemID" type="path">itemID = String: <see cref="BriviNor.Structs.ValueListItem.Item">ValueListItem.Item</see></param>
        /// <returns><see cref="BriviNor.Structs.ValueListItem">ValueListItem</see></returns>
        [RestMethod(@"/vault/valuelistitem/(int:valueListID)/(itemID)", Deprecated=true)]
        public ValueListItem GetValueListItemByID(string valueListID, string itemID)
        {
            return RestHandler.Acquire<ValueListHandler>(HttpContext.Current).GetValueListItem(valueListID, itemID);
        }

        /// <summary>Get a value list's items.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/valuelistitems/valueListID</resource>
        /// <example>~/example/vault/valuelistitems/471</example>
        /// <param name="valueListID" type="path">valueListID = Integer: <see cref="BriviNor.Structs.ValueList.ID"> ValueList.ID </see></param>
        /// <param name="updateFromServer" type="path">:updateFromServer = Boolean: Updates from remote/external lookup</param>
        /// <param name="refreshType" type="path">refreshType = <see cref="MFilesAPI.MFExternalDBRefreshType">MFExternalDBRefreshType</see>	/ // The type of refresh for the query - if done from the server.</param>
        /// <returns>An array of <see cref="BriviNor.Structs.ValueListItem">ValueListItem</see> objects</returns>
        [RestMethod(@"/vault/valuelistitems/(int:valueListID)/(bool:udpateFromServer)/(refreshType)", Deprecated = true)]
        public ValueListItem[] GetValueListItems(int valueListID, string updateFromServer = "false", int refreshType = 0)
        {
            MFilesAPI.ValueListItems mfVLI = LogicContext.Vault.ValueListItemOperations.GetValueListItems(valueListID, Boolean.Parse(updateFromServer), (MFExternalDBRefreshType) refreshType);
            List<ValueListItem> valueListItemArray = new List<ValueListItem>();
            foreach (MFilesAPI.ValueListItem mfVLi in mfVLI)
            {
                valueListItemArray.Add(new ValueListItem(mfVLi, LogicContext.Vault));
            }
            return valueListItemArray.ToArray();
        }

        /// <summary>Get a value list</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/valuelist/valueListID</resource>
        /// <example>~/example/vault/valuelist/471</example>
        /// <param name="valueListID" type="path">:valueListID = Integer: Value List definition ID</param>
        /// <returns><see cref="BriviNor.Structs.ValueList">ValueList</see></returns>
        [RestMethod(@"/vault/valuelist/(id)", Deprecated = true)]
        public object GetValueList(string valueListID)
        {
            return RestHandler.Acquire<ValueListHandler>(HttpContext.Current).GetValueList(valueListID);
        }

        /// <summary>Vault object workflow ID.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/workflows/:alias/id</resource>
        /// <example>~/example/vault/workflows/M-Files.HR.VacationApproval/id</example>
        /// <param name="alias" type="path">:alias= Value List Alias</param>
        /// <returns>Integer: Object Class ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.WORKFLOW_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/workflows/(:alias)/id")]
        public int GetWorkflowIDByAlias(string alias)
        {
            return LogicContext.Vault.WorkflowOperations.GetWorkflowIDByAlias(alias);
        }

        /// <summary>Vault object workflow state ID.</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/workflows/state/:alias/id</resource>
        /// <example>~/example/vault/workflows/state/M-Files.HR.VacationApproval.NewRequest/id</example>
        /// <param name="alias" type="path">:alias= Value List Alias</param>
        /// <returns>Integer: Object Class ID</returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.WORKFLOW_STATE_IS_INVALID" />
        /// </error-codes>
        [RestMethod(@"/vault/workflows/state/(:alias)/id")]
        public int GetWorkflowStateIDByAlias(string alias)
        {
            return LogicContext.Vault.WorkflowOperations.GetWorkflowStateIDByAlias(alias);
        }

        /// <summary>Get state(s) of vault workflow</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/workflows/statesEx</resource>
        /// <example>URL: ~/example/vault/workflows/statesEx</example>
        /// <example>Request Body (JSON):
        /// </example>
        /// <param name="state" type="path">:state= <see cref="BriviNor.Structs.Input.WorkFlowStateExInfo"> WorkFlowStateExInfo class </see></param>
        /// <returns>An array of <see cref="BriviNor.Structs.WorkflowState">WorkflowState</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.WORKFLOW_ID_IS_INVALID_OR_UNDEFINED" />
        /// <error cref="ERROR_CODES.WORKFLOW_UNMATCHED_PROPERTY_VALUE_DATA_TYPE" />
        /// <error cref="ERROR_CODES.WORKFLOW_NO_STATES" />
        /// <error cref="ERROR_CODES.WORKFLOW_TYPED_VALUE_IS_INVALID" />
        /// <error cref="ERROR_CODES.ARGUMENT_NULL_EXCEPTION" />
        /// <error cref="ERROR_CODES.FORMAT_NOT_SUPPORTED_BY_EXTERNAL_DB" />
        /// <error cref="ERROR_CODES.WORKFLOW_DEFINES_STATE_ID" />
        /// <error cref="ERROR_CODES.WORKFLOW_VALUELIST_OF_STATE_IS_REFERENCED_BY_PROPERTY_DEF" />
        /// <error cref="ERROR_CODES.VALUELIST_ITEM_IS_INVALID_OR_CAN_NOT_BE_FOUND" />
        /// </error-codes>
        [RestMethod(@"/vault/workflows/statesEx", Method = "POST", Deprecated=true)]
        public WorkflowState[] GetWorkflowStatesEx(BriviNor.Structs.Input.WorkFlowStateExInfo stateCriteria)
        {
            MFilesAPI.ObjVer objVer;

            MFilesAPI.States retStates;

            try
            {

                MFilesAPI.TypedValue currentState = stateCriteria.CurrentState.ToMFType();
                objVer = stateCriteria.ObjVer.toMFType();

                retStates = LogicContext.Vault.WorkflowOperations.GetWorkflowStatesEx(stateCriteria.WorkflowID, currentState, objVer);
            }
            catch
            {
                throw;
            }

            return WorkflowState.ParseCollection(retStates);
        }

        /// <summary>Get states of vault workflow</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/workflows/:workflowID/states</resource>
        /// <example>URL: ~/example/vault/workflows/28/states</example>
        /// <example>Request Body (JSON):
        ///{
        ///    "currentState": {
        ///        "value": 11363,
        ///        "displayValue": "New",
        ///        "dataType": 9
        ///     }
        ///}</example>
        /// <param name="currentState" type="json"> <see cref="BriviNor.Structs.TypedValue"> TypedValue </see></param>
        /// <param name="workflowID" type="path">WorkflowID = Integer : Workflow ID <see cref="BriviNor.Structs.Workflow"> </see></param>
        /// <returns>An array of <see cref="BriviNor.Structs.WorkflowState">WorkflowState</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.WORKFLOW_ID_IS_INVALID_OR_UNDEFINED" />
        /// <error cref="ERROR_CODES.WORKFLOW_UNMATCHED_PROPERTY_VALUE_DATA_TYPE" />
        /// <error cref="ERROR_CODES.WORKFLOW_NO_STATES" />
        /// <error cref="ERROR_CODES.WORKFLOW_TYPED_VALUE_IS_INVALID" />
        /// <error cref="ERROR_CODES.ARGUMENT_NULL_EXCEPTION" />
        /// <error cref="ERROR_CODES.FORMAT_NOT_SUPPORTED_BY_EXTERNAL_DB" />
        /// <error cref="ERROR_CODES.WORKFLOW_DEFINES_STATE_ID" />
        /// <error cref="ERROR_CODES.WORKFLOW_VALUELIST_OF_STATE_IS_REFERENCED_BY_PROPERTY_DEF" />
        /// <error cref="ERROR_CODES.VALUELIST_ITEM_IS_INVALID_OR_CAN_NOT_BE_FOUND" />
        /// </error-codes>
        [RestMethod(@"/vault/workflows/(workflowID)/states", Method="POST", Deprecated = true)]
        public WorkflowState[] GetWorkflowStates(int workflowID, BriviNor.Structs.TypedValue currentState)
        {
            MFilesAPI.States retStates;

            try
            {

                MFilesAPI.TypedValue typedValCurrentState = currentState.ToMFType();
                retStates = LogicContext.Vault.WorkflowOperations.GetWorkflowStates(workflowID, typedValCurrentState);

            }
            catch
            {
                throw;
            }

            return WorkflowState.ParseCollection(retStates);
        }

        /// <summary>Get workflows of vault for client</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/workflows/client</resource>
        /// <example>~/example/vault/workflows/client</example>
        /// <returns>An array of <see cref="BriviNor.Structs.Workflow">Workflow</see></returns>
        /// <error-codes>
        /// <error cref="ERROR_CODES.WORKFLOW_VALUELIST_OF_STATE_IS_REFERENCED_BY_PROPERTY_DEF" />
        /// <error cref="ERROR_CODES.VALUELIST_ITEM_IS_INVALID_OR_CAN_NOT_BE_FOUND" />
        /// </error-codes>
        [RestMethod(@"/vault/workflows/client", Deprecated = true)]
        public Workflow[] GetWorkflowsForClient()
        {
            MFilesAPI.Workflows retWorkflows = LogicContext.Vault.WorkflowOperations.GetWorkflowsForClient(false);
            return Workflow.ParseCollection(retWorkflows);
        }

        /// <summary>Check if the user has the desired level of access to an Object</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/sessioninfo/checkObjectAccess</resource>
        /// <example>~/example/vault/sessioninfo/checkObjectAccess?desiredObjectAccess=0</example>
        /// <param name="desiredObjectAccess" type="query">:desiredObjectAccess= <see cref="MFilesAPI.MFObjectAccess"> MFObjectAccess</see> </param>
        /// <param name="objectAccessControlList" type="json">:objectAccessControlList=<see cref="BriviNor.Structs.AccessControlList">AccessControlList</see></param>
        /// <returns>Boolean: If the user has the desired level of access to an Object</returns>
        [RestMethod(@"/vault/sessioninfo/checkObjectAccess", Method = "POST")]
        public bool CheckObjectAccess(AccessControlList objectAccessControlList)
        {
            String desiredObjectAccess = GetParameter("desiredObjectAccess", "0");
            MFilesAPI.AccessControlList acl = objectAccessControlList.ToMFType();
            MFObjectAccess desiredObjectAccessValue = (MFObjectAccess)Enum.Parse(typeof(MFObjectAccess), desiredObjectAccess);
            return LogicContext.Vault.WithSessionInfo(s => s.CheckObjectAccess(acl, desiredObjectAccessValue));
        }

        /// <summary>Check if the user has the desired level of access to a Property Definition</summary>
        /// <method>POST</method>
        /// <resource>/REST/vault/sessioninfo/checkPropertyDefAccess</resource>
        /// <example>~/example/vault/sessioninfo/checkPropertyDefAccess?desiredPropertyDefAccess=0</example>
        /// <param name="desiredPropertyDefAccess" type="query">:desiredPropertyDefAccess= <see cref="MFilesAPI.MFPropertyDefAccess"> MFPropertyDefAccess</see> </param>
        /// <param name="propertyDefAccessControlList" type="json">:propertyDefAccessControlList=<see cref="BriviNor.Structs.AccessControlList">AccessControlList</see></param>
        /// <returns>Boolean: If the user has the desired level of access to a Property Definition</returns>
        [RestMethod(@"/vault/sessioninfo/checkPropertyDefAccess", Method = "POST")]
        public bool CheckPropertyDefAccess(AccessControlList propertyDefAccessControlList)
        {
            String desiredPropertyDefAccess = GetParameter("desiredPropertyDefAccess", "0");
            MFilesAPI.AccessControlList acl = propertyDefAccessControlList.ToMFType();
            MFPropertyDefAccess desiredPropertyDefAccessValue = (MFPropertyDefAccess)Enum.Parse(typeof(MFPropertyDefAccess), desiredPropertyDefAccess);
            return LogicContext.Vault.WithSessionInfo(s => s.CheckPropertyDefAccess(acl, desiredPropertyDefAccessValue));
        }

        /// <summary>Get a the office file applications registered for a vault through connector</summary>
        /// <method>GET</method>
        /// <resource>/REST/vault/wopidiscovery</resource>
        /// <example>~/example/vault/wopidiscovery</example>
        /// <returns>Dictionary[String, String]: <MimeType, URL> of the specific element. Returns NULL if vault has no WOPI Connector in use.</returns>
        [RestMethod(@"/vault/wopidiscovery", Method = "get")]
        public Dictionary<String, String> WopiDiscovery()
        {

            //get discovery XML
            String wopiDiscoveryXml = "";
            if (!LogicContext.Settings.VaultLevel.WOPIEnabled)
            {
                return null;
            }
            wopiDiscoveryXml = LogicContext.Settings.VaultLevel.WOPIDiscovery;
            XDocument xmlDocument = null;
            String wopiUrl = LogicContext.Settings.VaultLevel.WOPIDiscoveryURI;

            if (String.IsNullOrEmpty(wopiDiscoveryXml) && !String.IsNullOrEmpty(wopiUrl))
            {
                xmlDocument = PRIVITOR.Utils.Helper.GetWopiDiscovery(wopiUrl);
            }
            else if (!String.IsNullOrEmpty(wopiDiscoveryXml))
            {
                xmlDocument = XDocument.Parse(wopiDiscoveryXml);
            }

            //Create dictionary with all accepted formats including view, edit, view&edit, view&testuiaction
            if (xmlDocument != null)
                {
                    
                IEnumerable<XElement> netZoneNodes = xmlDocument.Descendants("net-zone");
                IEnumerable<XElement> appActions = netZoneNodes.Descendants("action");
                if (netZoneNodes.AsQueryable().Count() > 1)
                {
                        String readIntoAppActions = LogicContext.Settings.VaultLevel.UseInternalUrlForWOPI ? "internal" : "external";
                        foreach (var netZone in netZoneNodes.AsEnumerable())
                        {
                            if (netZone.Attribute("name").Value.StartsWith(readIntoAppActions))
                            {
                                appActions = netZone.Descendants("action");
                                break;
                            }
                        }
                }
                var appActionsEditCase = from actionItem in appActions
                                where (actionItem.Attribute("name") !=null && actionItem.Attribute("name").Value.Equals("edit")) 
                                            && (actionItem.Attribute("ext") != null && actionItem.Attribute("urlsrc") != null)                        
                                select new { Name = actionItem.Attribute("name").Value,  Extn = actionItem.Attribute("ext").Value, Urlsrc = actionItem.Attribute("urlsrc").Value };

                var appActionsViewCase = from actionItem in appActions
                                             where (actionItem.Attribute("name") != null && actionItem.Attribute("name").Value.Equals("view"))
                                                         && (actionItem.Attribute("ext") != null && actionItem.Attribute("urlsrc") != null)
                                             select new { Name = actionItem.Attribute("name").Value, Extn = actionItem.Attribute("ext").Value, Urlsrc = actionItem.Attribute("urlsrc").Value };

                var appActionsViewandTestUICase = from actionItem in appActions
                                    where (actionItem.Attribute("ext") != null && actionItem.Attribute("ext").Value.Equals("wopitest")
                                                && actionItem.Attribute("name") != null  
                                                    && (actionItem.Attribute("name").Value.Equals("view") || actionItem.Attribute("name").Value.Equals("getinfo"))
                                                    && actionItem.Attribute("urlsrc") != null)
                                    select new { Name = actionItem.Attribute("name").Value, Extn = actionItem.Attribute("ext").Value, Urlsrc = actionItem.Attribute("urlsrc").Value };
                Dictionary<String, String> FormattedAppActions = new Dictionary<String, String>();

                try
                {
                    foreach (var actionItem in appActionsEditCase)
                    {
                        String UpperNameColumn = actionItem.Name.ToUpper();
                        FormattedAppActions.Add(actionItem.Extn + "-" + (UpperNameColumn), actionItem.Urlsrc);

                    }

                    foreach (var actionItem in appActionsViewCase)
                    {
                        String UpperNameColumn = actionItem.Name.ToUpper();
                        String KeyName = actionItem.Extn + "-" + (UpperNameColumn);
                        //For view case only add if edit case doesn't exists.
                        if (FormattedAppActions.ContainsKey(actionItem.Extn + "-" + ("EDIT")) && !FormattedAppActions.ContainsKey(KeyName))
                            FormattedAppActions.Add(KeyName, actionItem.Urlsrc);
                    }

                    foreach (var actionItem in appActionsViewandTestUICase)
                    {
                        String UpperNameColumn = actionItem.Name.ToUpper();
                        String KeyName = actionItem.Extn + "-" + (UpperNameColumn);
                        if (!FormattedAppActions.ContainsKey(actionItem.Extn + "-" + (UpperNameColumn)))
                            FormattedAppActions.Add(actionItem.Extn + "-" + (UpperNameColumn), actionItem.Urlsrc);
                    }

                    //Check wopidiscoverycache has any modifications
                    BriviNor.WOPI.OfficeAppsCache.GetApps(LogicContext, xmlDocument);
                    return FormattedAppActions;
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>  Closes down the connection to the server. Offline synchronization may be scheduled, if configured to do so.  Disconnects the connection of the specified application and logs out the user. Other connected users are not affected.</summary>
        /// <method></method>
        /// <description>Closes down the connection to the server. Offline synchronization may be scheduled, if configured to do so.  Disconnects the connection of the specified application and logs out the user. Other connected users are not affected.</description>
        /// <param name="deviceToken" type="path">
        /// <para> DeviceToken = String : unique device token is used to identify the device to disconnect (Not unique across vaults) </para></param>
        /// <resource>/REST/vault/device/:devicetoken</resource>
        /// <method>DELETE</method>       
        /// <returns>void</returns>
        [RestMethod(@"/vault/device/(:devicetoken)", Method = "DELETE")]
        public void DisconnectDevice(string deviceToken)
        {
           LogicContext.Vault.DisconnectDevice(deviceToken);            
        }
    }
}
