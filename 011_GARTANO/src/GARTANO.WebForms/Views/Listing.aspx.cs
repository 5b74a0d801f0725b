/*
 * Chooses the master page layout during PreRender, which Page_Load hooks up: layout 5 when the
 * master shows its search pane, otherwise layout 6.
 */
using System;
using System.Web.UI;

namespace GARTANO
{
    public partial class Listing : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PreRender += Listing_PreRender;
        }

        private void Listing_PreRender(object sender, EventArgs e)
        {
            var master = (GARTANOMaster)Master;
            if (master.ShowSearchPane)
            {
                master.LayOut = 5;
            }
            else
            {
                master.LayOut = 6; // 6 - Object List layout in web.config
            }
            
        }
    }
}
