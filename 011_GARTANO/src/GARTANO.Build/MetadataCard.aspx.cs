/*
 * Sets up the master page for the metadata card view during PreRender, which Page_Load hooks up.
 * It hides the applet, breadcrumb, task pane, top menu, vault list, sharing and language change,
 * and shows logout, search and preview.
 */
using System;
using System.Web.UI;

namespace GARTANO
{
	
	public partial class MetadataCard : Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			this.PreRender += Metadata_PreRender;
		}

		private void Metadata_PreRender(object sender, EventArgs e)
		{
			var master = (GARTANOMaster)Master;
			master.ShowApplet = false;
			master.ShowBreadCrumb = false;
            master.ShowLogOut = true;
			master.ShowTaskPane = false;
			master.TopMenu = false;
		    master.ShowSearchPane = true;
            master.LayOut = 9; // 9 - Metadata Card layout in web.config
            master.ShowPreviewButton = true;
            master.EnableShare = false;
            master.ShowVaults = false;
            master.ChangeVaultLanguage = false;

        }
	}
}
