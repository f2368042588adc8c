/*
 * Echoes the gametoolid query-string value into the response, HTML-encoded, when the parameter is
 * present; without it, Page_Load writes nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class ShowGameTool : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["gametoolid"] != null)
            {
                // Encoding turns markup characters into entities, so an id such as "<b>" is
                // written as "&lt;b&gt;" and not as live HTML.
                Response.Write(HttpUtility.HtmlEncode(Request.QueryString["gametoolid"]));
            }
        }
    }
}
