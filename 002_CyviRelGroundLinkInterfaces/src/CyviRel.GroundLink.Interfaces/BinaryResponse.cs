/*
 * Holds a serializable byte payload and its creation stamp, and reports whether any bytes are
 * present.
 */
#define NoTypeLibAccess

using System;
using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    [Serializable]
    public class BinaryResponse
    {
        public byte[] Content { get; set; }

        public bool IsEmpty
        {
            get
            {
                return Content == null || Content.Length == 0;
            }
        }

        /// <summary>
        /// Stores the creation time as a UTC Windows file time, written as a decimal string.
        /// </summary>
        public string Created { get; set; } = DateTime.Now.ToFileTimeUtc().ToString();
    }
}
