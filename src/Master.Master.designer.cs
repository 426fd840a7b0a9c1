public partial class MasterPage
{
    protected global::System.Web.UI.WebControls.ContentPlaceHolder TitleContentPlaceHolder;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder ScriptIncludePlaceHolder;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
    protected global::System.Web.UI.WebControls.Image imgFromBlob;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder TitlePlaceHolder;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MenuList;
    protected global::System.Web.UI.WebControls.LoginView LoginView1;
    protected global::System.Web.UI.WebControls.LoginStatus loginStatus;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder SheetContentPlaceHolder;
    protected global::System.Web.UI.WebControls.Label lblYear;
    protected global::System.Web.UI.WebControls.HyperLink lnkCompany;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sslPanel;
    protected global::System.Web.UI.WebControls.LinkButton cmdSSL;
}
