using System;
using System.Collections.Generic;
using System.Linq;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Represents filter paramters for output JSON
    /// </summary>
    public class Attributes
    {
        /// <summary>
        /// Constructor. If not given any parameters the result is "Include All".
        /// </summary>
        /// <param name="attrList">List of attributes to include or exclude</param>
        /// <param name="include">True to include listed attributes, False to exclude</param>
        public Attributes(IEnumerable<string> attrList = null, bool include = true)
        {
            setAttr = attrList != null ? new HashSet<string>(attrList) : null;
            this.include = include;
        }

        /// <summary>
        /// Does this filter include (or exclude) the specified JSON member?
        /// </summary>
        /// <param name="member">Name of the member</param>
        /// <param name="defaultVal">When can't make decision, include or exclude?</param>
        /// <returns></returns>
        private bool DoInclude(string member, bool defaultVal)
        {
            bool ret = include ? false : defaultVal;

            // Deal with dot attributes
            string[] atts = member.Split('.');
            if (atts.Count() > 1 && setAttr.Contains(atts.First()))
                return include;

            // Is there an exact match
            if (setAttr.Contains(member))
                ret = include;

            return ret;
        }

        /// <summary>
        /// Do any attributes use this member?
        /// </summary>
        private bool IncludeAll(string member, bool defaultVal)
        {
            if (setAttr.Contains(member))
                return include;

            // Only a blacklist that includes by default can include the whole member
            if (include || !defaultVal) return false;
            
            bool foundAny = true;
            string prefix = member + ".";

            foreach (var att in setAttr)
            {
                if (att.StartsWith(prefix))
                {
                    foundAny = false;
                    break;
                }
            }

            return foundAny;
        }

        /// <summary>
        /// Do the attributes use this member?
        /// </summary>
        private bool IncludeAny(string member, bool defaultVal)
        {
            if (!include)
                return !setAttr.Contains(member);

            bool foundAny = false;
            string prefix = member + ".";

            foreach (var att in setAttr)
            {
                if (att == member || att.StartsWith(prefix))
                {
                    foundAny = true;
                    break;
                }
            }
            return foundAny;
        }

        /// <summary>
        /// Check if this filter includes the specified JSON member
        /// </summary>
        /// <param name="attr">Trial attributes - null to include all</param>
        /// <param name="member">Name of JSON member to test</param>
        /// <param name="inclDefault">What to return if this check isn't defined</param>
        /// <returns></returns>
        public static bool DoInclude(Attributes attr, string member, bool inclDefault = true)
        {
            if ((attr == null) || (attr.setAttr == null) || !attr.setAttr.Any())
                return inclDefault;

            return attr.DoInclude(member, inclDefault);
        }

        /// <summary>
        /// Check if the any of the attributes use this member (either directly or because they are nested beneath it)
        /// </summary>
        public static bool IncludeAny(Attributes attr, string member, bool inclDefault = true)
        {
            if ((attr == null) || (attr.setAttr == null) || !attr.setAttr.Any())
                return inclDefault;

            return attr.IncludeAny(member, inclDefault);
        }

        /// <summary>
        /// Check if any attribute uses this member (including if the member is nested beneath one that is used)
        /// </summary>
        public static bool IncludeAll(Attributes attr, string member, bool inclDefault = true)
        {
            if ((attr == null) || (attr.setAttr == null) || !attr.setAttr.Any())
                return inclDefault;

            return attr.IncludeAll(member, inclDefault);
        }

        /// <summary>
        /// Check if the filter is a blacklist
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        public static bool IsExcluded(Attributes attr, string member)
        {
            if ((attr == null) || (attr.setAttr == null) || !attr.setAttr.Any())
                return false;

            return attr.setAttr.Contains(member) && !attr.include;
        }

        public HashSet<string> setAttr { get; private set; }
        public bool include { get; private set; }
    }
}
