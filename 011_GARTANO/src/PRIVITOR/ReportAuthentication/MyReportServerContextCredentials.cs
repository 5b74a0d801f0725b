/*
 * Supplies report-server credentials for Microsoft.Reporting.WebForms through
 * IReportServerCredentials. Network credentials are built from the authentication token of the
 * current MivaLia.LogicContext. Impersonation uses the current Windows identity, and forms
 * credentials are declined.
 */
using System;
using System.Security.Principal;
using Microsoft.Reporting.WebForms;
using System.Web;

using System.Net;


namespace GARTANO.ReportAuthentication
{
    [Serializable]
    public sealed class MyReportServerContextCredentials : IReportServerCredentials
    {
        public WindowsIdentity ImpersonationUser
        {
            get
            {
               return WindowsIdentity.GetCurrent();
            }
        }

        public System.Net.ICredentials NetworkCredentials
        {
            get
            {
                // The context is acquired anew on each read, so a current HttpContext is required.
                // The user name depends on the token's authentication type.
                MivaLia.LogicContext logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
                string User= logicContext.AuthenticationToken.GetUsername(logicContext.AuthenticationToken.GetMFAuthType());
                string Password = logicContext.AuthenticationToken.Password;                
                string Domain = logicContext.AuthenticationToken.Domain;

                return new NetworkCredential(User, Password, Domain);
            }
        }

        public bool GetFormsCredentials(out System.Net.Cookie authCookie, out string userName, out string password, out string authority)
        {
            authCookie = null;
            userName = null;
            password = null;
            authority = null;

            // Returning false with every out value null signals that no forms cookie or
            // credentials are offered.
            return false;
        }
    }
}
