#define NoTypeLibAccess

using System;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    [Serializable]
    public enum FileDownloadInfo : int
    {
        /// <summary>
        /// Extensibility DLL for GroundLink client application to use.
        /// </summary>
        Extensibility,

        /// <summary>
        /// The GroundLink client agent itself.
        /// </summary>
        ClientAgent,

    }
}
