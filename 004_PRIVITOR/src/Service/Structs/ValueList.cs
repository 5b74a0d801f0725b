/*
 * Pairs a value list's object-type definition with a result set of its items in one serializable
 * object. The parameterless constructor leaves both fields null.
 */
using System;
using MFilesAPI;
using PRIVITOR.Utils;

namespace BriviNor.Structs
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
