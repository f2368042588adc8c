namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class ShowPet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
