/*
 * A serializable ping reply that says whether the remote application was found, stamped with the
 * local creation time.
 */
#define NoTypeLibAccess

using System;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    [Serializable]
    public class CloudAgentPingResponse
    {
        public bool RemoteApplicationFound { get; set; }

        public DateTime Created { get; set; } = DateTime.Now;
    }
}
