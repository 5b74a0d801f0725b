/*
 * Refresh levels none, quick and full, stored as 0, 1 and 2.
 */
using BriviNor.Structs;

namespace PRIVITOR.RestHandlers
{
    public enum MFRefreshStatus
    {
        None = 0,
        Quick = 1,
        Full = 2
    }
}
