/*
 * Lets a user request a password reset by user name or e-mail address. Page_Load hands requests
 * that already carry a username to NewPassword.aspx, refuses with 403 when the forgot-password
 * link is not offered for this URL, and fills the localized texts. ResetPassword_Click connects to
 * the server as the logged-on Windows user and files a reset request carrying the current page URL
 * and the vault found from the request URI. It then either switches the form to a confirmation
 * view or shows the error message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MFilesAPI;
using BriviNor;
using MivaLia;
using GARTANO.ReportAuthentication;
using PRIVITOR;
using PRIVITOR.RestFilters;
using PRIVITOR.Utils;


namespace GARTANO
{
	public class ResetPassword : System.Web.UI.Page
	{
		public LogicContext LogicContext;

		protected System.Web.UI.HtmlControls.HtmlForm formResetPassword;
		protected System.Web.UI.WebControls.Table tblResetPassword;
		protected System.Web.UI.WebControls.TableRow cyvirelLogo;
		protected System.Web.UI.WebControls.TableRow forgotPasswordTitle;
		protected System.Web.UI.WebControls.Literal litTitle;
		protected System.Web.UI.WebControls.Literal litInstructions;
		protected System.Web.UI.WebControls.TableRow rowUsername;
		protected System.Web.UI.WebControls.Label lblUsername;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.Literal litEnteredUsername;
		protected System.Web.UI.WebControls.TableRow rowOr;
		protected System.Web.UI.WebControls.Literal litOr;
		protected System.Web.UI.WebControls.TableRow rowEmail;
		protected System.Web.UI.WebControls.Label lblEmailAddress;
		protected System.Web.UI.WebControls.TextBox txtEmailAddress;
		protected System.Web.UI.WebControls.Literal litEnteredEmailAddress;
		protected System.Web.UI.WebControls.TableRow resetbutton;
		protected System.Web.UI.WebControls.Button btnResetPassword;
		protected System.Web.UI.WebControls.TableRow rowRequestSent;
		protected System.Web.UI.WebControls.Literal litRequestSent2;
		protected System.Web.UI.WebControls.Literal litError;

		protected void Page_Load(object sender, EventArgs e)
		{
			LogicContext = LogicContext.Acquire(this.Context);

			// Response.Redirect ends the response here, so none of the code below runs for such
			// requests.
			if (Request.QueryString["username"] != null)
			{
				Response.Redirect("NewPassword.aspx?" + Request.QueryString.ToString());
			}

			// Checked before any text is filled, so a disabled link produces only the 403.
			if (!LogicContext.Options.DisplayForgotPasswordLink(Request.Url.ToString()))
			{
				throw new HttpException(403, "Forbidden");
			}

			litTitle.Text = Helper.HtmlEncode(I18n.GetString("PasswordReset.Title"));
			litInstructions.Text = Helper.HtmlEncode(I18n.GetString("PasswordReset.Instructions"));
			rowRequestSent.Visible = false;
			lblUsername.Text = Helper.HtmlEncode(I18n.GetString("PasswordReset.Username"));
			litOr.Text = Helper.HtmlEncode(I18n.GetString("PasswordReset.Or"));
			lblEmailAddress.Text = Helper.HtmlEncode(I18n.GetString("PasswordReset.EmailAddress"));
			btnResetPassword.Text = I18n.GetString("PasswordReset.ResetPassword");
		}

		protected void ResetPassword_Click(object sender, EventArgs e)
		{
			// Both messages are hidden first, so each click shows only its own outcome.
			litError.Visible = false;
			rowRequestSent.Visible = false;

			string newUrl = Request.Url.ToString();
			var username = txtUsername.Text;
			var emailAddress = txtEmailAddress.Text;

			// With both fields empty, nothing happens and both messages stay hidden.
			if (String.IsNullOrEmpty(username) && String.IsNullOrEmpty(emailAddress))
				return;

			bool result = false;

			try
			{
				var application = new MFilesServerApplicationClass();
				// The connection uses the protocol, server and endpoint from the options and
				// authenticates as the Windows user the page runs as.
				application.Connect(MFAuthType.MFAuthTypeLoggedOnWindowsUser,
					System.Type.Missing, System.Type.Missing, System.Type.Missing,
					LogicContext.Options.ProtocolSequence,
					LogicContext.Options.Server,
					LogicContext.Options.Endpoint,
					"", true
				);

				string vault = Helper.GetVaultByURI(LogicContext, Request);

				//Using the name and email address, create an access request for the new password
				application.LoginAccountOperations.CreatePasswordResetRequestEx(username, emailAddress, newUrl, true, vault);

				// Reached only when both connecting and creating the request succeed.
				result = true;
			}
			catch (Exception ex)
			{
				// The exception is wrapped in a RESTError to format its message.
				PRIVITOR.RESTError restError = new PRIVITOR.RESTError("Path", "GET", ex);

				// \n doesn't wrap
				string message = restError.Message.Replace("\n", "<br />");

				litError.Text = message;
				litError.Visible = true;
			}

			// On success the inputs and button are hidden and the entered value is echoed back.
			// When both fields were filled, the user name is shown and the e-mail row is hidden.
			if (result)
			{
				litInstructions.Text = I18n.GetString("PasswordReset.RequestSent");
				litRequestSent2.Text = I18n.GetString("PasswordReset.RequestSent2");

				rowRequestSent.Visible = true;

				rowOr.Visible = false;
				if (!String.IsNullOrEmpty(username))
				{
					litEnteredUsername.Text = username;
					rowEmail.Visible = false;
				}
				else
				{
					litEnteredEmailAddress.Text = emailAddress;
					rowUsername.Visible = false;
				}
				txtEmailAddress.Visible = false;
				txtUsername.Visible = false;
				btnResetPassword.Visible = false;
			}
		}
	}
}
