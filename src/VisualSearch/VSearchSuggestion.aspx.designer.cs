namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class VSearchSuggestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
