/*
 * Base for the configuration page, which prepares the CSRF token and supplies the checks that
 * decide who may configure and from where. IsInSubnet compares the client address with the
 * system-level IP range. CheckForSystemAdministrator reads server roles.
 * CheckForVaultAdministrator uses HasFullControlInVault to look for an online vault where the user
 * has full control and vault access is enabled. LogoutInvalidSession ends the session and
 * redirects to login with an error code matching the reason. Page_Load must run first, because the
 * other members read the LogicContext it acquires.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Configuration;
using BriviNor;
using BriviNor.Utils;
using MFilesAPI;
using System.Net;
using System.Net.Sockets;
using MivaLia;
namespace GARTANO
{
    public partial class Configuration : System.Web.UI.Page
    {
        /// <summary>
        /// Query fragment that brings the user back to configuration.aspx after logging in again.
        /// </summary>
        protected string ConfigurationPageParam = "url=configuration.aspx";
        public string gartano_csrf_token;
        public LogicContext LogicContext;
        protected bool IsSystemAdministrator;
        protected bool IsVaultAdministrator;

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            LogicContext = LogicContext.Acquire(Context);

            // Stores the string "True" under the session's validation key, then reads the
            // session's CSRF token, which is empty when none is stored.
            Application[Session.SessionID + "-Validate_CSRF_Token"] = true.ToString();
            gartano_csrf_token = Application[Session.SessionID + "CSRF_TOKEN"] != null ? Application[Session.SessionID + "CSRF_TOKEN"].ToString() : string.Empty;
        }
        /// <summary>
        /// Check whether current Ip address is in the allowed subnet
        /// </summary>
        /// <returns></returns>
        protected bool IsInSubnet()
        {
            bool result = false;
            // An empty IpRange allows every address.
            if (string.IsNullOrEmpty(LogicContext.Settings.SystemLevel.IpRange))
            {
                result = true;
                return result;
            }
            string subnetCIDR = LogicContext.Settings.SystemLevel.IpRange;
            string currentIp = System.Web.HttpContext.Current.Request.UserHostAddress;
            try
            {
                string[] subnetparts = subnetCIDR.Split('/');
                if (subnetparts.Length == 2)
                {
                    int subnetAddress = BitConverter.ToInt32(IPAddress.Parse(subnetparts[0]).GetAddressBytes(), 0);
                    int iPAddress = BitConverter.ToInt32(IPAddress.Parse(currentIp).GetAddressBytes(), 0);
                    int subnetmask = IPAddress.HostToNetworkOrder(-1 << (32 - int.Parse(subnetparts[1])));
                    result = ((subnetAddress & subnetmask) == (iPAddress & subnetmask));
                }
                else
                    result = false;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Check whether current user is a System Administrator
        /// System Administrator has permissions to do web config and have unlimited API requests
        /// </summary>
        /// <returns></returns>
        protected bool CheckForSystemAdministrator()
        {
            // Same role test as the master page: the system administrator bit in the account's
            // server roles decides. No vault, or any exception, gives false.
            try
            {
                if (LogicContext.Vault != null)
                {
                    string accountName = LogicContext.Vault.WithSessionInfo(s => s.AccountName);
                    var loginAccount = LogicContext.MFilesApplication.LoginAccountOperations.GetLoginAccount(accountName);
                    if (((int)loginAccount.ServerRoles & (int)MFServerLoginAccountRole.MFServerLoginAccountRoleSystemAdministrator) == (int)MFServerLoginAccountRole.MFServerLoginAccountRoleSystemAdministrator)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Check whether current user has full control permission in any vault
        /// Vault Administrator can only config the Deployment setting for a vault he has full control permission
        /// </summary>
        /// <returns></returns>
        protected bool CheckForVaultAdministrator()
        {
            try
            {
                // Returns true at the first online vault where the user has full control and the
                // vault's EnableVaultAccess setting is on. An exception from any vault ends the
                // search with false, and a null or empty list also gives false.
                List<BriviNor.Structs.Vault> vaultList = LogicContext.OnlineVaultList;
                if (vaultList != null && vaultList.Count > 0)
                {
                    foreach (BriviNor.Structs.Vault vault in vaultList)
                    {
                        var settings = new MivaLia.Settings(LogicContext, vault.GUID,true);
                        if (HasFullControlInVault(vault.GUID) && settings != null)
                        {
                            if (settings.VaultLevel.EnableVaultAccess)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
        protected bool HasFullControlInVault(string vaultGUID)
        {
            //check whether the user has fullcontrol permission in current vault
            Vault vault;
            try
            {
                // A vault that cannot be opened counts as not having full control.
                vault = LogicContext.Connection.GetVault(vaultGUID);
            }
            catch
            {
                vault = null;
            }
            if (vault != null)
            {
                MFUserAccountVaultRole userRoles;
                try
                {
                    // If the user's account cannot be read, roles fall back to None, which fails
                    // the test below.
                    userRoles = vault.UserOperations.GetUserAccount(vault.GetUserID()).VaultRoles;
                }
                catch
                {
                    userRoles = MFUserAccountVaultRole.MFUserAccountVaultRoleNone;
                }

                // Only the full-control bit matters; other role bits are ignored.
                if ((userRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl)
                    == MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Logs out the application session first, then picks the login target. A session still
        /// logged on to the application gets redirectToLoginPage with error NA. Otherwise
        /// isNonAdmin gives NA and isAuthFaild gives AF, both with the return URL, and isNonAdmin
        /// wins when both are true. With neither flag set, only the return URL is passed.
        /// </summary>
        protected void LogoutInvalidSession(bool isNonAdmin, bool isAuthFaild)
        {
            string Page = string.Empty;
            //Clear the application session by deleting app session cookie
            PRIVITOR.RestHandler.Acquire<PRIVITOR.RestHandlers.SessionHandler>(Context).LogOut();
            //Check if loginPage has redirection
            if (LogicContext.IsLoggedOnToApplication)
            {
                Page = "login.aspx?redirectToLoginPage=true&error=NA";
            }
            else if (isNonAdmin)
            {
                Page = "login.aspx?" + ConfigurationPageParam + "&error=NA";
            }
            else if (isAuthFaild)
            {
                Page = "login.aspx?" + ConfigurationPageParam + "&error=AF";
            }
            else
            {
                Page = "login.aspx?" + ConfigurationPageParam ?? "";
            }
            // Passing true ends the response, so code after a call to this method does not run.
            Response.Redirect(Page, true);
        }
    }
}
