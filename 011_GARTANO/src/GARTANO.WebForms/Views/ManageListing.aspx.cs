/*
 * Sets the master page to layout 4 during PreRender, which Page_Load hooks up so the value is
 * applied after load handling.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARTANO
{
    public partial class ManageListing : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PreRender += Listing_PreRender;
        }

        private void Listing_PreRender(object sender, EventArgs e)
        {
            ((GARTANOMaster)Master).LayOut = 4; // 4 - Manage layout in web.config
        }
    }
}
