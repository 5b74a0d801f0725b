/*
 * Switches the master page to layout 3 for this page. It does this in PreRender, which Page_Load
 * hooks up, so it runs after all load handling.
 */
using System;
using System.Web;
using System.Web.UI;
using PRIVITOR.RestHandlers;
using PRIVITOR.Utils;
using BriviNor.Structs;
using BriviNor;
using System.Web.Configuration;
using MivaLia;

namespace GARTANO
{
    public partial class CustomNavigator : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PreRender += Listing_PreRender;
        }

        private void Listing_PreRender(object sender, EventArgs e)
        {
            ((GARTANOMaster)(Master)).LayOut = 3;
        }
    }


}
