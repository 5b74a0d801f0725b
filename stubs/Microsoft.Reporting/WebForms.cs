// Plain stand-in for Microsoft.Reporting.WebForms (SSRS ReportViewer web control): it renders the report server's URL in a frame.
using System;
using System.Net;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
	public interface IReportServerCredentials
	{
		WindowsIdentity ImpersonationUser { get; }
		ICredentials NetworkCredentials { get; }
		bool GetFormsCredentials(out Cookie authCookie, out string userName, out string password, out string authority);
	}

	public class ServerReport
	{
		public IReportServerCredentials ReportServerCredentials { get; set; }
		public Uri ReportServerUrl { get; set; }
		public string ReportPath { get; set; }
	}

	public class ReportViewer : WebControl
	{
		private readonly ServerReport serverReport = new ServerReport();

		public ServerReport ServerReport { get { return serverReport; } }

		protected override void Render(HtmlTextWriter writer)
		{
			if (serverReport.ReportServerUrl == null || string.IsNullOrEmpty(serverReport.ReportPath))
				return;
			string url = serverReport.ReportServerUrl.AbsoluteUri + "?" + HttpUtility.UrlPathEncode(serverReport.ReportPath) + "&rs:Command=Render";
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
			writer.RenderBeginTag("iframe");
			writer.RenderEndTag();
		}
	}
}
