namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class ShowGameTool
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
