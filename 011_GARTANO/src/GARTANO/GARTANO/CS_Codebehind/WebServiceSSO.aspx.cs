/*
 * Signs the current Windows user in through single sign-on and opens a vault. It then redirects to
 * a success or error address or, in popup mode, stays on the page. Outside popup mode, both
 * addresses arrive base64url-encoded in the query string, and each must start with an entry from a
 * registry allowlist before login is attempted. An ArgumentException shows its message on the page
 * without redirecting, and any other failure goes through Finalize(false).
 */
using System;
using System.Linq;
using System.Web.UI;
using BriviNor;
using BriviNor.Structs.Input;
using System.Collections.Generic;
using PRIVITOR.Utils;
using MivaLia;
using System.Web.UI.WebControls;
using System.Web;
using static PRIVITOR.Utils.Helper;
using System.Security.Principal;

namespace GARTANO
{
    public partial class WebServiceSSO : System.Web.UI.Page
    {
        /// <summary>
        /// The cast runs when the page object is built and throws unless the request's identity is
        /// a WindowsIdentity.
        /// </summary>
        public WindowsIdentity identity = (WindowsIdentity)HttpContext.Current.User.Identity;        
        public bool PopupMode;
        public LogicContext LogicContext;
        protected Literal litError;
        private string m_successUrl;
        private string m_errorUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.LogicContext = LogicContext.Acquire(this.Context);

            // Popup mode is on whenever the popup parameter is present, whatever its value.
            this.PopupMode = this.Request.QueryString["popup"] != null;

            var vault = this.Request.QueryString["vault"];

            try
            {
                if (!this.PopupMode)
                {
                    this.m_errorUrl = this.FromBase64(this.Request.QueryString["error"]);
                    this.m_successUrl = this.FromBase64(this.Request.QueryString["success"]);
                    // Validation runs before login, so a disallowed address stops the page without
                    // signing anyone in.
                    this.ValidateRedirectUrls();
                }

                var authentication = new BriviNor.Structs.Input.Authentication();
                authentication.AuthenticationType = "SSO";
                this.LogicContext.LogIn(authentication);

                // Without a vault parameter, the connection must list exactly one vault, and that
                // vault's GUID is used.
                if (string.IsNullOrEmpty(vault))
                {
                    var vaults = this.LogicContext.Connection.Vaults;
                    if (vaults == null || vaults.Count() != 1)
                        throw new ArgumentException("Vault GUID missing.");
                    vault = vaults.First().GUID;
                }

                // A brace is added only at an end that lacks one, so a bare GUID and a braced GUID
                // end up as the same value.
                if (vault[0] != '{')
                    vault = "{" + vault;
                if (vault[vault.Length - 1] != '}')
                    vault = vault + "}";

                this.LogicContext.LogInToVault(vault);
                this.Finalize(true);
            }
            catch (ArgumentException aex)
            {
                litError.Text = HttpUtility.HtmlEncode(aex.Message);
                litError.Visible = true;
            }
            catch
            {
                this.Finalize(false);
            }
        }

        protected void ValidateRedirectUrls()
        {
            var allowedUrls = new List<string>();
            // The allowlist is read from HKEY_LOCAL_MACHINE under the site-specific key, in its
            // REST_SSO_Urls subkey.
            var subkey = Helper.GetSiteSpecificKey(this.LogicContext.MFilesVersion, this.LogicContext.HttpContext.Request) + "\\REST_SSO_Urls";
            var registry = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.Read, subkey);

            if (registry == null)
                throw new ArgumentException("No allowed redirect URLs defined (registry key missing).");

            var urls = ((string)registry.GetValue("AllowedRedirectUrls", ""));
            if (!string.IsNullOrEmpty(urls))
            {
                // The value holds entries separated by null characters, and each entry is added as
                // an allowed prefix.
                foreach (string url in urls.Split('\0'))
                {
                    allowedUrls.Add(url);
                }
            }

            var successUrl = (string)registry.GetValue("DefaultSuccessRedirectUrl", "");
            if (!string.IsNullOrEmpty(successUrl))
                allowedUrls.Add(successUrl);

            var errorUrl = (string)registry.GetValue("DefaultErrorRedirectUrl", "");
            if (!string.IsNullOrEmpty(errorUrl))
                allowedUrls.Add(errorUrl);

            if (allowedUrls.Count == 0)
                throw new ArgumentException("No allowed redirect URLs defined.");

            if (!string.IsNullOrEmpty(this.m_successUrl))
            {
                // Each entry acts as a prefix: a supplied address passes when it begins with any
                // allowed entry.
                if (allowedUrls.Where(s => this.m_successUrl.StartsWith(s)).Count() == 0)
                    throw new ArgumentException("Redirect not allowed to " + this.m_successUrl);
            }
            else
            {
                // When no address was supplied, the registry default is used instead, and that
                // default may be empty.
                this.m_successUrl = successUrl;
            }

            if (!string.IsNullOrEmpty(this.m_errorUrl))
            {
                if (allowedUrls.Where(s => this.m_errorUrl.StartsWith(s)).Count() == 0)
                    throw new ArgumentException("Redirect not allowed to " + this.m_errorUrl);
            }
            else
            {
                this.m_errorUrl = errorUrl;
            }

            if (registry != null)
                registry.Close();

        }

        protected void Finalize(bool loginSuccessful)
        {
            if (!this.PopupMode)
            {
                string redirectUrl = (loginSuccessful ? this.m_successUrl : this.m_errorUrl);
                if (!string.IsNullOrEmpty(redirectUrl))
                {
                    // Passing false lets the request finish without aborting the thread.
                    this.Response.Redirect(redirectUrl, false);
                }
                else
                {
                    this.litError.Text = "No redirect address defined.";
                    this.litError.Visible = true;
                }
            }
            else
            {
                if (!loginSuccessful)
                {
                    // A failure in popup mode turns popup mode off and shows the localized
                    // login-failed text.
                    this.PopupMode = false;
                    litError.Text = BriviNor.I18n.GetString("Login_LoginFailed");
                    litError.Visible = true;
                }
            }
        }

        protected string FromBase64(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            // The value is converted from the URL-safe base64 alphabet first; malformed base64
            // raises a FormatException, which Page_Load handles in its general catch.
            var bytes = Convert.FromBase64String(Base64UriToBase64(value));
            try
            {
                return System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch (ArgumentException)
            {
                throw new ArgumentException("Redirect URL is not UTF-8 encoded.");
            }
        }
    }
}
