/*
 * Page reached from a password-reset email link whose query string carries username, expiration
 * and hash. Page_Load fills the localized title, labels and instructions on every request,
 * postbacks included. NewPassword_Click checks the two entries and the query values, then asks the
 * server to reset the password with them. On success it hides the form and shows a confirmation in
 * place of the instructions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using PRIVITOR;
using MFilesAPI;
using PRIVITOR.Utils;
using BriviNor;
using MivaLia;

namespace GARTANO
{
    /// <summary>
    /// The class is used to Set a password after the user has clicked on the change password link in the email
    /// </summary>
    public partial class NewPassword : System.Web.UI.Page
    {
        public LogicContext LogicContext;

        protected void Page_Load(object sender, EventArgs e)
        {
            LogicContext = LogicContext.Acquire(Context);
            // A missing username still fills the instructions, with an empty string in its place.
            string username = Request.QueryString["username"];
            if (username == null)
            {
                username = "";
            }

            this.litInstructions.Text = string.Format( I18n.GetString("NewPassword.Instructions"), username);
            this.litTitle.Text = I18n.GetString("NewPassword.Title");

            this.lblNewPassword.Text = I18n.GetString("NewPassword.NewPassword");
            this.lblConfirmPassword.Text = I18n.GetString("NewPassword.ConfirmPassword");

            // The localized text is HTML-decoded so that entities in it appear as characters on
            // the button.
            this.btnNewPassword.Text = Server.HtmlDecode(I18n.GetString("NewPassword.ChangePassword"));
        }

        protected void NewPassword_Click(object sender, EventArgs e)
        {
            // litError doubles as the failure flag: any text left in it stops the reset or
            // suppresses the success view.
            litError.Text = "";
            string newPassword = txtNewPassword.Text;
            string confirmPassword = txtConfirmPassword.Text;

            if (!newPassword.Equals(confirmPassword))
            {
                litError.Text = I18n.GetString("ChangePasswordDialog.NewPasswordsNotEqualError");
            }

            string username = Request.QueryString["username"];
            string expiration = Request.QueryString["expiration"];
            string hash = Request.QueryString["hash"];
            // This check runs even when the passwords differ and overwrites that message, so when
            // both problems occur only the empty-value message shows.
            if (string.IsNullOrEmpty(username)
                || string.IsNullOrEmpty(expiration)
                || string.IsNullOrEmpty(hash))
            {
                litError.Text = I18n.GetString("Alerts.CannotBeEmpty");
            }
            if (!string.IsNullOrEmpty(litError.Text))
            {
                return;
            }
            try
            {
                MFilesServerApplicationClass app = new MFilesServerApplicationClass();
                // Connects with the identity of the Windows account the site runs under, using the
                // protocol, server and endpoint from the options.
                app.Connect(MFAuthType.MFAuthTypeLoggedOnWindowsUser,
                            Type.Missing, Type.Missing, Type.Missing, LogicContext.Options.ProtocolSequence,
                            LogicContext.Options.Server, LogicContext.Options.Endpoint, "", true);
                // The vault is chosen from the request URI, and the server receives the link's
                // expiration and hash together with the new password.
                string vaultGUID = PRIVITOR.Utils.Helper.GetVaultByURI(LogicContext, Request);
                // Specify the new password using the time-limited form password change
                app.LoginAccountOperations.ResetPasswordEx(username, expiration, hash, newPassword, vaultGUID);
            }
            catch (Exception ex)
            {
                // Any failure is turned into a RESTError, and the newlines in its message are
                // replaced with <br /> for display in the literal.
                RESTError restError = new RESTError("Path", "GET", ex);
                string errString = restError.Message.Replace("\n", "<br />");
                litError.Text = errString;
            }
            // The click handler runs after Page_Load, so the success text set here replaces the
            // instructions Page_Load just filled.
            if (string.IsNullOrEmpty(litError.Text))
            {
                txtNewPassword.Text = "";
                txtConfirmPassword.Text = "";
                this.rowNewPassword.Visible = false;
                this.rowConfirmPassword.Visible = false;
                this.btnNewPassword.Visible = false;
                litTitle.Text = "";
                litInstructions.Text = I18n.GetString("NewPassword.NewPasswordSet");
                rowInstructions.HorizontalAlign = HorizontalAlign.Center;
            }
        }
    }

}
