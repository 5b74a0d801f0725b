/*
 * Reads a value from a vault's SessionInfo through a selector that the caller supplies. A finally
 * block releases the COM object, so the release also happens when the selector throws.
 */
using System;
using MFilesAPI;

namespace BriviNor.Utils
{
    public static class SessionInfoExtensions
    {
        public static TResult WithSessionInfo<TResult>(this Vault vault, Func<SessionInfo, TResult> selector)
        {
            var sessionInfo = vault.SessionInfo;
            try
            {
                return selector(sessionInfo);
            }
            finally
            {
                // The IsComObject check matters because ReleaseComObject throws on objects that
                // are not COM objects.
                if (System.Runtime.InteropServices.Marshal.IsComObject(sessionInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessionInfo);
            }
        }

        public static int GetUserID(this Vault vault)
        {
            return vault.WithSessionInfo(s => s.UserID);
        }
    }
}
