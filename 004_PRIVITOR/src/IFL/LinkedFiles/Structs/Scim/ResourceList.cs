using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace BriviNor.Structs.Scim
{
    /// <summary>
    /// Collection of SCIM resources that can be sent back as JSON/XML
    /// </summary>
    /// <typeparam name="T">Type of resource list</typeparam>
    public class ResourceList<T>
    {
        /// <summary>
        /// Standard constructor 
        /// </summary>
        /// <param name="Resources">List of resources described by this collection</param>
        /// <param name="startIdx">Index of starting resource to return (1-based)</param>
        /// <param name="pageSize">Number of resources to return (negative for all remaining resources)</param>
        public ResourceList(List<T> Resources, int startIdx = 1, int pageSize = -1)
        {
            schemas = new string[] { "urn:ietf:params:scim:api:messages:2.0:ListResponse"};

            totalResults = Resources.Count();

            // Calculate paging parameters - paging index is inclusive
            int startResIdx = Math.Max(startIdx, 1);
            int availRes = Math.Max(totalResults - startResIdx + 1, 0);
            int pageRes = pageSize < 0 ? availRes : Math.Min(pageSize, availRes);

            // No resources to show
            if (availRes <= 0) return;

            // Just send the whole list back
            if ((startResIdx == 1) && (pageRes == availRes))
            {
                this.Resources = Resources; 
                return;
            }

            // Set paging info and page out the resources list
            startIndex = startResIdx;
            itemsPerPage = pageRes;

            this.Resources = Resources.GetRange(startResIdx - 1, pageRes);
        }

        public string[] schemas { get; private set; }
        public int totalResults { get; private set; }
        public int? startIndex { get; private set; }
        public int? itemsPerPage { get; private set; }
        public List<T> Resources { get; private set; }
    }
}
