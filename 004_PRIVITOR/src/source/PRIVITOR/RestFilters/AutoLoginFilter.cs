using System.IO;
using System.Web;
using BriviNor.Structs.Input;
using MFilesAPI;
using MivaLia;
using PRIVITOR.RestMethods;
using PRIVITOR.Utils;

namespace PRIVITOR.RestFilters
{
    /// <summary>
    /// Logs in with the auto-login account of the settings before a call that needs a session.
    /// </summary>
    public class AutoLoginFilter : IRestFilter
    {
        public void Filter(RestMethodInfo methodInfo, HttpContext httpContext, LogicContext logicContext, ref Stream inputStream)
        {
            TryPerformAutoLogin(methodInfo.Security, logicContext);
        }

        /// <summary>
        /// Logs in to the server, and to the auto-login vault when the security needs a vault, if auto-login is
        /// enabled and that session is not there yet. Returns whether a login was made.
        /// </summary>
        public static bool TryPerformAutoLogin(MethodSecurity security, LogicContext logicContext)
        {
            var options = logicContext.Options;
            if (security == MethodSecurity.None || !options.IsAutoLoginEnabled || string.IsNullOrEmpty(options.AutoLoginUsername))
                return false;

            bool needsVault = security != MethodSecurity.Application && security != MethodSecurity.ApplicationAdmin && security != MethodSecurity.AutoLogin;
            if (logicContext.IsLoggedOnToApplication && (!needsVault || logicContext.IsLoggedOnToVault))
                return false;

            var release = logicContext.AcquireWriterLock();
            try
            {
                if (!logicContext.IsLoggedOnToApplication)
                {
                    var systemLevel = logicContext.Settings.SystemLevel;
                    string password = systemLevel.EncryptedPassword.Length > 0 ? Security.Decrypt(systemLevel.EncryptedPassword) : systemLevel.Password;
                    var authType = options.AutoLoginWindowsUser ? MFAuthType.MFAuthTypeSpecificWindowsUser : MFAuthType.MFAuthTypeSpecificMFilesUser;
                    logicContext.LogIn(new Authentication(options.AutoLoginUsername, password, options.AutoLoginDomain, authType));
                }
                if (needsVault && !logicContext.IsLoggedOnToVault && !string.IsNullOrEmpty(options.AutoLoginVault))
                    logicContext.LogInToVault(options.AutoLoginVault);
            }
            finally
            {
                release();
            }
            return true;
        }
    }
}
