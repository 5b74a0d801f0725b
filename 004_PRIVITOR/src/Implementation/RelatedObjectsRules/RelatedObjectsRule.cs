/*
 * Base class for the related-objects rules. It holds a rule name, Enabled (default 1), CanShow as
 * an object (default boxed 0) and a View ID list, and it parses comma-separated ID text.
 * Subclasses call its ReadFromRegistry or ReadFromNVS first and then read their own values.
 */
namespace MivaLia.RelatedObjectsRules
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Win32;
    using Newtonsoft.Json.Linq;

    public class RelatedObjectsRule
    {
        private string ruleName;
        private int enabled = 1;
        private object canShow = 0;
        private List<int> viewList;


        public string RuleName
        {
            get { return ruleName; }
            set { ruleName = value; }
        }

        public int Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public object CanShow
        {
            get { return canShow; }
            set { canShow = value; }
        }

        public List<int> ViewList
        {
            get { return viewList; }
            set { viewList = value; }
        }

        /// <summary>
        /// Splits on commas and keeps only entries that int.TryParse accepts, surrounding
        /// whitespace included. So "5, x,7" gives [5, 7] and "" gives an empty list. valueString
        /// must not be null.
        /// </summary>
        protected List<int> ReadNumbersFromString(String valueString)
        {
            List<int> newList = new List<int>();
            string[] nums = valueString.Split(',');
            foreach (String num in nums)
            {
                int result = 0;
                bool c = int.TryParse(num, out result);
                if (c)
                {
                    newList.Add(result);
                }
            }

            return newList;
        }

        public virtual void ReadFromRegistry(RegistryKey key)
        {
            if (key.GetValue("View") != null)
            {
                ViewList = ReadNumbersFromString(key.GetValue("View").ToString());
            }
        }

        public virtual void ReadFromNVS(JToken rule)
        {
            if (rule["View"] != null)
            {
                ViewList = ReadNumbersFromString(rule["View"].ToString());
            }
        }
    }
}
