using System;
using System.Web;
using PRIVITOR.Utils;

namespace GARTANO
{
    /// <summary>
    /// Api to facilitate saving the pre-shared key in a cookie. Cookie is scoped to admin / AdministrativeService / Service of GARTANO.
    /// 
    /// Following request parameters are allowed:
    /// 
    /// noOutput - An optional action modifier. This is useful when used as a better alternative on iframes.
    /// X-PresharedKey/presharedKey - The pre-shared key which needs to be saved
    /// </summary>
    public class SetPresharedKeyHandler : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            var cookieName = "gartano-presharedkey";
            var noOutput = context.Request.QueryString["noOutput"] != null;
            context.Response.AddHeader("P3P", "CP=\"Empty\"");

            string presharedKey = Helper.GetRequestParameter(context, "X-PresharedKey", "presharedKey");
            if (string.IsNullOrEmpty(presharedKey))
            {
                // Just remove the cookie
                var cookie = new HttpCookie(cookieName, "");
                cookie.Expires = DateTime.Now.AddDays(-1d);
                cookie.Secure = true;
                cookie.HttpOnly = true;
                context.Response.SetCookie(cookie);
                context.Response.ContentType = "text/plain";
                context.Response.Write(noOutput ? "" : "The pre-shared key was cleared.");
            }
            else
            {
                // Update the cookie

                int expiresInDays = 365;
                string expires = context.Request["expiresInDays"];
                if (!string.IsNullOrEmpty(expires))
                {
                    int.TryParse(expires, out expiresInDays);
                }
                if (expiresInDays < 1)
                {
                    expiresInDays = 1;
                }

                var cookie = new HttpCookie(cookieName, presharedKey);
                cookie.Expires = DateTime.Now.AddDays(expiresInDays);
                cookie.Secure = true;
                cookie.HttpOnly = true;
                context.Response.SetCookie(cookie);
                context.Response.ContentType = "text/plain";
                context.Response.Write(noOutput ? "" : "The pre-shared key was set.");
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
