/*
 * HTTP handler for hyperlink requests: it maps the action query value to a Hyperlink subclass,
 * creates it by type name and lets it redirect. Any failure is stored in Session["error"] and the
 * request is transferred to the error page, which is why session state is required.
 */
using System;
using System.Web;
using System.Web.SessionState;
using PRIVITOR;

namespace GARTANO
{
    public class Link : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                performAction();
            }
            catch (System.Web.HttpException ex)
            {
                // HTTP errors are wrapped so the error page shows their text without logging them.
                HttpContext.Current.Session["error"] = new WebAccessException(ex.Message, ex);
                HttpContext.Current.Server.Transfer(hyperlinkConstants.ErrorPage);
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["error"] = ex;
                HttpContext.Current.Server.Transfer(hyperlinkConstants.ErrorPage);
            }
        }

        private void performAction()
        {
            // The action is lower-cased before lookup, so "Download" matches. A missing action
            // throws here and goes to the general catch.
            string action = HttpContext.Current.Request.QueryString["action"].ToLower();
            if (hyperlinkConstants.Actions.ContainsKey(action))
            {
                Hyperlink basecon = (Hyperlink)Activator.CreateInstance(Type.GetType(hyperlinkConstants.Actions[action]));
                basecon.doRedirect();
            }
            else
            {
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.Action);
            }
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
