/*
 * Hooks a pre-render handler on load so that, just before rendering, the master page's LayOut
 * value is set to 5.
 */
using BriviNor;
using BriviNor.Structs;
using MFilesAPI;
using Newtonsoft.Json;
using System;

namespace GARTANO
{

    public partial class SearchListing : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PreRender += new EventHandler(Listing_PreRender);
        }

        void Listing_PreRender(object sender, EventArgs e)
        {
            ((GARTANOMaster)this.Master).LayOut = 5;
        }


    }
}
