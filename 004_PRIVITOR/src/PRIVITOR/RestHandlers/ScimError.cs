using System.Web;

namespace PRIVITOR.RestHandlers
{
    public class ScimError
    {
        public ScimError(string status, string detail, string scimType = null)
        {
            this.schemas = new string[] { "urn:ietf:params:scim:api:messages:2.0:Error" };
            this.scimType = scimType;
            this.detail = detail;
            this.status = status;
        }

        /// <summary>
        /// The Schema URI for SCIM specification 2.0
        /// </summary>
        public string[] schemas { get; private set; }

        /// <summary>
        /// A SCIM detail error keyword.
        /// </summary>
        public string scimType { get; private set; }

        /// <summary>
        /// A detailed human readable message.
        /// </summary>
        public string detail { get; private set; }

        /// <summary>
        /// The HTTP/HTTPS status
        /// </summary>
        public string status { get; private set; }

    }
}
