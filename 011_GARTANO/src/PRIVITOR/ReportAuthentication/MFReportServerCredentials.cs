using System;
using System.Security.Principal;
using MFilesAPI;
using PRIVITOR.Utils;
using Microsoft.Reporting.WebForms;
using System.Web;
using System.Net;

namespace GARTANO.ReportAuthentication
{
    [Serializable]
    public sealed class MFReportServerCredentials : IReportServerCredentials
    {
        public WindowsIdentity ImpersonationUser
        {
            get
            {
                WindowsIdentity oWindowsIdentity = null;

                MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);

                ReportAccessCredentials reportCredentials = logicContext.Vault.DataSetOperations.GetReportAccessCredentials();

                // If we are using external credentials, we don't need to impersonate anyone.
                if (reportCredentials.ExtAccount)
                {
                    return null;
                }

                // If we are using external winnt user, we don't need to impersonate anyone.
                if (reportCredentials.UserName.Trim().Length > 0)
                {
                    return null;
                }

                // If we are using Vault authentication, we need to use the current user.
                if (logicContext.CurrentAuthenticationToken.GetMFAuthType() != MFAuthType.MFAuthTypeLoggedOnWindowsUser)
                {
                    return null;
                }

                // Otherwise, we do the impersonation of the logged on user.
                logicContext.WithImpersonation(() =>
                {
                    oWindowsIdentity = WindowsIdentity.GetCurrent();
                });
                
                return oWindowsIdentity;
            }
        }

        public System.Net.ICredentials NetworkCredentials
        {
            get
            {
                MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);

                // Get the report access credentials
                ReportAccessCredentials reportCredentials 
                    = logicContext.Vault.DataSetOperations.GetReportAccessCredentials();

                // If external user is set, then we switch to using given credentials
                if (reportCredentials.ExtAccount)
                {
                    return null;
                }

                // If we are using external winnt user, we need to use same credentials.
                if (reportCredentials.UserName.Length > 0)
                {
                    return new NetworkCredential(
                        reportCredentials.UserName,
                        reportCredentials.Password,
                        reportCredentials.Domain);
                }

                // If authentication is a specific windows user, and the UserName is empty, we need to pass same credentials as given to server
                if (
                    reportCredentials.UserName.Trim().Length == 0 && 
                        logicContext.CurrentAuthenticationToken.GetMFAuthType() == MFAuthType.MFAuthTypeSpecificWindowsUser)
                {
                    return
                        new NetworkCredential(
                            logicContext.CurrentAuthenticationToken.GetUsername(logicContext.CurrentAuthenticationToken.GetMFAuthType()),
                            logicContext.CurrentAuthenticationToken.Password,
                            logicContext.CurrentAuthenticationToken.Domain);
                }

                return null;
            }
        }

        public bool GetFormsCredentials(out System.Net.Cookie authCookie, out string userName, out string password, out string authority)
        {
            MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);

            // Get the report access credentials
            ReportAccessCredentials reportCredentials =
                logicContext.Vault.DataSetOperations.GetReportAccessCredentials();

            authCookie = null;

            if (reportCredentials.ExtAccount)
            {
                userName = reportCredentials.UserName;
                password = reportCredentials.Password;
                authority = reportCredentials.Domain;
                return true;
            }
            else
            {
                userName = null;
                password = null;
                authority = null;
                return false;
            }
        }
    }
}
