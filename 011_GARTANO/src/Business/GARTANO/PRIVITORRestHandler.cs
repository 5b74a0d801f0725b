/*
 * Routes a request to the REST handler factory using the HTTP method and the restPath value,
 * prefixed with "/" and stripped of a trailing .aspx.
 */
using System;
using System.Web;

namespace GARTANO
{
    /// <summary>
    /// Summary description for PRIVITORRestHandler
    /// </summary>
    public class PRIVITORRestHandler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string restPath = "/" + context.Request["restPath"];
            if (restPath.EndsWith(".aspx"))
            {
                // Example: "objects/5.aspx" becomes "/objects/5".
                restPath = restPath.Substring(0, restPath.LastIndexOf('.'));
            }
            PRIVITOR.RestHandlerFactory.GetRestHandlerInfo(restPath, context.Request.HttpMethod, context).ProcessRequest(context);
        }
        public bool IsReusable { get { return false; } }
    }
}
