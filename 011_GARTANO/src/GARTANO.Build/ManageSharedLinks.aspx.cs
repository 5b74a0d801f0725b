/*
 * Prepares data for the shared links page of the vault named in the active-vault query value.
 * After reading page settings from configuration, it fetches every shared link. It then loads the
 * object versions those links point to in one call and indexes the results by type and ID for the
 * markup. Any exception becomes an error title in ShareTitle instead of failing the page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using BriviNor;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using PRIVITOR;
using PRIVITOR.Utils;
using BriviNor.Structs;
using PRIVITOR.RestHandlers;
using MivaLia;
using System.Configuration;
using System.Linq;

namespace GARTANO
{
    public partial class ManageSharedLinks : Page
    {
        public bool Minified;
        public string ShareTitle;
        protected bool IsAllCharactersEncodeEnabled;
        public List<SharedLinkInfo> SharedLinks;
        protected HtmlForm form1;


        protected void Page_Load(object sender, EventArgs e)
        {
            try {

                currentUrl = Helper.GetCurrentUrl();
                var logicContext = LogicContext.Acquire(Context);

                Minified = ConfigurationManager.AppSettings["Minified"] == "true";
                MFVersion = ConfigurationManager.AppSettings["MFVersion"];

                Title = LogicContext.Acquire(HttpContext.Current).Options.PageTitleWithVersion;
                // A missing or non-boolean setting leaves encoding of all characters switched off.
                Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);



                currentVault = Request.QueryString.Get("active-vault");

                // With no vault, SharedLinks stays null and ObjVersionsDetails stays empty.
                if (String.IsNullOrWhiteSpace(currentVault))
                {
                    return;
                }

                    SharedLinksHandlers sharedLinksHandlers = RestHandler.Acquire<SharedLinksHandlers>(Context);
                    ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(Context);
                    SharedLinks = sharedLinksHandlers.GetAllShareLinks();
                    List<ObjVer> objVers = new List<ObjVer>();
                    foreach (var sharedLink in SharedLinks)
                    {
                        objVers.Add(sharedLink.ObjVer);
                    }
                    var objVersionsDetails = objectHandler.GetObjects(objVers.ToArray());
                    string objectId;

                    foreach (var res in objVersionsDetails)
                    {
                        // Keys combine type and ID, so type 0 and ID 42 give "0-42". When several
                        // links point to the same object, only the first returned version is kept.
                        objectId = string.Format("{0}-{1}", res.ObjVer.Type, res.ObjVer.ID);
                        if (!ObjVersionsDetails.ContainsKey(objectId))
                        {
                            ObjVersionsDetails.Add(objectId, res);
                        }
                    }

            } catch (Exception ex) {
                ShareTitle = "Error : " + ex.Message + "";
            }
        }
        public string Title = "";
        public string MFVersion = "";
        public string currentUrl = "";
        public string currentVault = "";
        public Dictionary<string, ExtendedObjectVersion> ObjVersionsDetails = new Dictionary<string, ExtendedObjectVersion>();
    }
}
