using System;
using BriviNor;

namespace GARTANO
{
    public partial class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
