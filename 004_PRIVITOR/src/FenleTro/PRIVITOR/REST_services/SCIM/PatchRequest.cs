using System.Collections.Generic;
using Newtonsoft.Json;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Representation of Patch
    /// Example:
    /// {
    ///   "schemas": [
    ///   "urn:ietf:params:scim:api:messages:2.0:PatchOp"
    ///   ],
    ///   "Operations":[
    ///     {
    ///       "op":"Replace",
    ///       "path":"emails",
    ///       "value":[
    ///         {
    ///           "value":"aa"
    ///         }
    ///            ]
    ///     }
    ///   ]
    /// }
    /// </summary>
    /// <typeparam name="T">T is either ScimUser or ScimGroup</typeparam>
    public class PatchRequest<T> where T: new()
    {
        public string[] schemas;
        public List<PatchOperations<T>> Operations;

        public PatchRequest() {
            this.schemas = new string[] { "urn:ietf:params:scim:api:messages:2.0:PatchOp" };
            this.Operations = new List<PatchOperations<T>>();
        }
    }
}
