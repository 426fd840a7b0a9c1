// Stand-in for AjaxControlToolkit, which no registry serves: only the two types that the site names.
namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : System.Web.UI.ScriptManager { }

    public class AsyncFileUploadEventArgs : System.EventArgs { }
}
