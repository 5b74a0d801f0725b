namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Description of the data elements that need to be returned, for the data itself, and just so that the JSONifier
    /// knows the names of the fields.  This contains information on the desired attributes, the attributes to exclude,
    /// how to filter the data, and how to page it.
    /// </summary>
    public class ScimSearchAttr
    {
        public string[] schemas { get; set; }
        public string[] attributes { get; set; }
        public string[] excludedAttributes { get; set; }
        public string filter { get; set; }
        public int? startIndex { get; set; }
        public int? itemsPerPage { get; set; }
    }
}
