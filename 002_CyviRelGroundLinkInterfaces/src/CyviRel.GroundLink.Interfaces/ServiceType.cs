/*
 * Kinds of service stored as int. Zero is Unknown, which is the default.
 */
#define NoTypeLibAccess

using System.Runtime.CompilerServices;
using CyviRel;

namespace CyviRel.GroundLink
{
    public enum ServiceType : int
    {
        Unknown = 0,
        RepositoryProvider = 1,
        ExternalObjectTypePlugin = 2,
    }
}
