/*
 * Adds the X-Extensions header "GARTANO,IML" to the request when no extensions value is present;
 * the page does nothing else.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using PRIVITOR.Utils;

namespace GARTANO
{
    public partial class PluginAuthentication : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(PRIVITOR.Utils.Helper.GetRequestParameter(Context, "X-Extensions", "extensions")))
                Helper.WritableHeaders(this.Context.Request).Add("X-Extensions", "GARTANO,IML");
        }
    }
}
