/*
 * Sets up a server-report viewer on the first GET of the page. It acquires the request's vault,
 * asks it for report access credentials, attaches an MFReportServerCredentials object to the
 * viewer, and points the viewer at the server URL and report path from the query string. A missing
 * parameter or any exception instead leaves an HTML-encoded message in the error element.
 */
using System;
using MFilesAPI;
using GARTANO.ReportAuthentication;
using PRIVITOR.Utils;
using MivaLia;


namespace GARTANO
{
	public class Report : System.Web.UI.Page
	{
		public LogicContext LogicContext;

		protected System.Web.UI.ScriptManager ScriptManager1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl error;
		protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
		
		protected void Page_Load(object sender, EventArgs e)
		{
			// Setup runs only on the first GET; postbacks skip all of it.
			if (Page.IsPostBack) return;

			try
			{
				error.InnerHtml = "";
				string serverParameter = Request.QueryString["server"];
				string pathParameter = Request.QueryString["path"];

				var report = ReportViewer1.ServerReport;

				var rv = LogicContext.Acquire(System.Web.HttpContext.Current).Vault as Vault;
			
				rv.DataSetOperations.GetReportAccessCredentials();

				var mfrsCredentials = new MFReportServerCredentials();
				ReportViewer1.ServerReport.ReportServerCredentials = mfrsCredentials;

				if (string.IsNullOrEmpty(pathParameter) || string.IsNullOrEmpty(serverParameter))
				{
					error.InnerHtml = "Invalid Server or ReportURL";
				}
				else
				{
					// new Uri throws for a relative or malformed server value, and the catch below
					// then shows that message.
					report.ReportServerUrl = new Uri(serverParameter);
					report.ReportPath = pathParameter;
				}
			}
			catch (Exception ex)
			{
				error.InnerHtml = Helper.HtmlEncode(ex.Message);
			}
		}
	}
}
