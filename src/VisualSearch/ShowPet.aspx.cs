/*
 * When petid is given, its HTML-encoded value is written ahead of the page markup; otherwise only
 * the page renders.
 */
using System;
using System.Web;


namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class ShowPet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["petid"] != null)
            {
                Response.Write(HttpUtility.HtmlEncode(Request.QueryString["petid"]));
            }
        }
    }
}
