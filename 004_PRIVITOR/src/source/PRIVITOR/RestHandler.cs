using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using BriviNor.Extension;
using MFilesAPI;
using MivaLia;
using PRIVITOR.Utils;

namespace PRIVITOR
{
    /// <summary>
    /// Base of the classes whose [RestMethod] methods serve the REST routes.
    /// </summary>
    public abstract class RestHandler : IRestHandler
    {
        private IDParser parser;

        /// <summary>
        /// Creates a handler of the given type over the logic context of the request.
        /// </summary>
        public static T Acquire<T>(HttpContext context) where T : RestHandler, new()
        {
            return new T { HttpContext = context, LogicContext = LogicContext.Acquire(context) };
        }

        public LogicContext LogicContext { get; set; }

        ILogicContext IRestHandler.LogicContext
        {
            get { return LogicContext; }
            set { LogicContext = (LogicContext)value; }
        }

        public HttpContext HttpContext { get; set; }

        public IDParser Parser
        {
            get { return parser ?? (parser = new IDParser(LogicContext)); }
        }

        protected Vault vault
        {
            get { return LogicContext.Vault; }
        }

        /// <summary>
        /// Reads a query string parameter.
        /// </summary>
        public string GetParameter(string name, string defaultValue)
        {
            string value = HttpContext != null ? HttpContext.Request.QueryString[name] : null;
            return value ?? defaultValue;
        }

        public bool GetBooleanParameter(string name, bool defaultValue)
        {
            return Parser.ParseBoolean(GetParameter(name, defaultValue.ToString()), name);
        }

        /// <summary>
        /// Reads the condition of a name filter from its wildcards: "abc*" starts with, "*abc*" or "abc" contains,
        /// other wildcards match the pattern. Returns the filter without the wildcards it consumed.
        /// </summary>
        protected static string GetFilteringType(string filter, out MFConditionType conditionType)
        {
            string inner = filter.Trim('*');
            if (inner.IndexOfAny(new[] { '*', '?' }) >= 0)
            {
                conditionType = MFConditionType.MFConditionTypeMatchesWildcardPattern;
                return filter;
            }
            if (filter.EndsWith("*") && !filter.StartsWith("*"))
            {
                conditionType = MFConditionType.MFConditionTypeStartsWith;
                return inner;
            }
            conditionType = MFConditionType.MFConditionTypeContains;
            return inner;
        }

        protected static string GetRegExEquivalantForWildcardPattern(string pattern)
        {
            return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        }

        protected static bool CheckFilterMatch(MFConditionType conditionType, string name, string filter)
        {
            switch (conditionType)
            {
                case MFConditionType.MFConditionTypeEqual:
                    return string.Equals(name, filter, StringComparison.CurrentCultureIgnoreCase);
                case MFConditionType.MFConditionTypeStartsWith:
                    return name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase);
                case MFConditionType.MFConditionTypeContains:
                    return name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
                default:
                    return false;
            }
        }

        protected static bool CheckPatternMatchs(string name, string regExString)
        {
            return Regex.IsMatch(name, regExString, RegexOptions.IgnoreCase);
        }

        protected List<BriviNor.Structs.FolderDef> APIFolderDefsToStructFolderDef(FolderDefs folderDefs)
        {
            var result = new List<BriviNor.Structs.FolderDef>();
            foreach (FolderDef folderDef in folderDefs)
                result.Add(new BriviNor.Structs.FolderDef(folderDef));
            return result;
        }
    }
}
