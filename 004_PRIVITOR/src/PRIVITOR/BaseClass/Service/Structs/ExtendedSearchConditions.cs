using System.Collections.Generic;

namespace BriviNor.Structs
{
    /// <summary>
    /// A struct represents the search cotitions, the object version is the one that has 
    /// not been saved to the server yet.
    /// </summary>
    public class ExtendedSearchConditions
    {
        public ExtendedSearchConditions()
        {
        }

        public ObjectVersion objectVersion { get; set; }
        public List<SearchCondition> searchConditions { get; set; }
        public List<PropertyValue> propertyValues { get; set; }
        public List<ObjectVersionAndProperties> objectVersionAndPropertiesOfMultipleObjects { get; set; }
    }
}
