using System;
using System.Web;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// SCIM compliant metadata type
    /// </summary>
    public class ScimMetadata
    {
        /// <summary>
        /// Metadata types
        /// </summary>
        public enum ResourceType { User, Group, Schema };

        /// <summary>
        /// Default constructor
        /// </summary>
        public ScimMetadata() { }

        /// <summary>
        /// Construct with arguments
        /// </summary>
        /// <param name="host">Host to use for the URLs</param>
        /// <param name="type">Type of object</param>
        /// <param name="id">Object ID</param>
        /// <param name="name">Name of object (useful for schema)</param>
        public ScimMetadata(string host, ResourceType type, int id, string name = null)
        {
            string myType = null;
            string myId = id.ToString();

            switch (type)
            {
                case ResourceType.User:
                    resourceType = "User";
                    myType = "Users";
                    break;
                case ResourceType.Group:
                    resourceType = "Group";
                    myType = "Groups";
                    break;
                case ResourceType.Schema:
                    resourceType = "Schema";
                    myType = "Schemas";
                    myId = name;
                    break;
                default:
                    throw new ApplicationException("Unknown type " + type);
            }

            location = new Uri(string.Format("https://" + host + "/REST/scim/{0}/{1}", myType, myId));
        }

        /// <summary>
        /// What kind of object this is (User, Group...)
        /// </summary>
        public string resourceType;
        /// <summary>
        /// Path to access the resource
        /// </summary>
        public Uri location;
    }
}
