/*
 * Backs the resource-not-found page, declaring its head and error div controls; loading runs no
 * code.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GARTANO
{
    public partial class ResourceNotFoundErrorPage : Page
    {
        protected HtmlHead Head1;
        protected HtmlGenericControl errorDiv;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
