// Plain stand-in for IIS URL Rewrite's rule of the site: /REST/<route> is served as REST.aspx/<route>.
using System;
using System.Web;

namespace IIS
{
	public class RestRewriteModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.BeginRequest += (sender, e) =>
			{
				HttpContext context = application.Context;
				string path = context.Request.AppRelativeCurrentExecutionFilePath;
				if (path.StartsWith("~/REST/", StringComparison.OrdinalIgnoreCase))
					context.RewritePath("~/REST.aspx", path.Substring("~/REST".Length) + context.Request.PathInfo, context.Request.QueryString.ToString());
			};
		}

		public void Dispose()
		{
		}
	}
}
