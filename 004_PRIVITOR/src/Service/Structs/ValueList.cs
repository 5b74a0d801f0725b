using System;
using CyviRelAPI;
using PRIVITOR.Utils;

namespace CyviRel.Web.Service.Structs
{
    [Serializable]
    public class ValueList
    {
        public ObjType ValueListDefinition;
        public Results<ValueListItem> ValueListItems;
        public ValueList(ObjType valueListDefinition, Results<ValueListItem> valueListItems)
        {
            ValueListDefinition = valueListDefinition;
            ValueListItems = valueListItems;
        }

        public ValueList()
        {
        }
    }
}
