/*
 * Serializable ping data that carries the remoting id, which the constructor requires, and the
 * local time it was created.
 */
#define NoTypeLibAccess

using System;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    [Serializable]
    public class GroundClientPingInfo
    {
        public string RemotingId { get; set; }

        /// <summary>
        /// Uses local time rather than UTC.
        /// </summary>
        public DateTime Created { get; set; } = DateTime.Now;

        public GroundClientPingInfo(string remotingId)
        {
            RemotingId = remotingId;
        }
    }
}
