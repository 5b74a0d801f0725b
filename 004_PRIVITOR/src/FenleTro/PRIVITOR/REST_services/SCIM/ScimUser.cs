/*
 * Defines the SCIM User resource and its name and email sub-objects as serializable data. It is
 * built from an MfUser and read back by MfUser when creating or updating a user. The vault login
 * form "domain\name" appears here as "name@domain". SelectFields produces copies limited to chosen
 * attributes, and GetEmail picks the address used for the login's email.
 */
using System;
using System.Linq;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Representation of SCIM user
    /// </summary>
    [Serializable]
    public class ScimUser
    {
        [Serializable]
        public class NameInfo
        {
            public string formatted;
            public NameInfo() { }
            public NameInfo(string formattedName)
            {
                this.formatted = formattedName;
            }
        }
        [Serializable]
        public class EmailInfo
        {
            public string value;
            public string type;

            public EmailInfo() { }
            /// <summary>
            /// The type defaults to "work", which is the type GetEmail looks for first.
            /// </summary>
            public EmailInfo(string email, string type = "work")
            {
                this.value = email;
                this.type = type;
            }
        }

        public string[] schemas;
        public int? id;
        public string userName;
        public bool? active;
        public string externalId;
        public NameInfo name;
        public EmailInfo[] emails;
        public ScimMetadata meta;

        public ScimUser() { }
        public ScimUser(MfUser mfUser, string host, bool metadataAlso = true)
        {
            var names = mfUser.LoginName.Split('\\');
            string login = (names != null && names.Length == 2) ? (names[1] + "@" + names.First()) : (names.First());

            this.id = mfUser.ID;
            this.userName = login;
            this.externalId = login;
            // active is set to true for every user built here.
            this.active = true;

            // name and emails stay null when the vault values are empty.
            if (!string.IsNullOrEmpty(mfUser.FullName))
                this.name = new NameInfo(formattedName: mfUser.FullName);
            if (!string.IsNullOrEmpty(mfUser.EmailAddress))
                this.emails = new EmailInfo[] { new EmailInfo(email: mfUser.EmailAddress, type: "work") };

            // GetUsers passes false, which leaves schemas and meta null on list results.
            if (metadataAlso)
            {
                this.schemas = new string[] { "urn:ietf:params:scim:schemas:core:2.0:User" };
                this.meta = new ScimMetadata(host, ScimMetadata.ResourceType.User, mfUser.ID);
            }
        }
        public ScimUser SelectFields(Attributes attr) {
            // Without an attribute selection, the same instance is returned.
            if (attr == null || attr.setAttr == null)
                return this;
            var result = new ScimUser();

            result.id = this.id;
            if (Attributes.DoInclude(attr, "externalid"))
                result.externalId = this.externalId;
            if (Attributes.DoInclude(attr, "active"))
                result.active = this.active;
            // userName is taken from externalId, which the constructor fills with the same login
            // string.
            if (Attributes.DoInclude(attr, "username"))
                result.userName = this.externalId;
            if (Attributes.DoInclude(attr, "name.formatted"))
                result.name = this.name;
            // Asking for either email sub-attribute brings in the whole emails array.
            if (Attributes.DoInclude(attr, "emails.value") || Attributes.DoInclude(attr, "emails.type"))
                result.emails = this.emails;
            result.schemas = this.schemas;
            result.meta = this.meta;

            return result;
        }
        /// <summary>
        /// Returns the first entry typed "work", else the value of the first entry, or null when
        /// there is no emails array.
        /// </summary>
        public string GetEmail() {
            if (this.emails == null)
                return null;

            foreach (var m in this.emails) {
                if (m?.type == "work")
                    return m.value;
            }

            return this.emails?[0]?.value;
        }
    }
}
