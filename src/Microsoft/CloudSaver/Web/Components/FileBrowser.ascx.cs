/*
 * User control that lists the signed-in user's files in a grid, read from a blob container named
 * after the user. It also uploads, downloads and deletes those files. Each change ends in
 * RefreshBlobs, which rebinds the grid from storage with Name as the data key. Downloads stream a
 * local temporary copy of the blob. The download buttons are registered as full postbacks so the
 * file response is not handled as a partial-page update.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.CloudSaver.Web.Infrastructure;
namespace Microsoft.CloudSaver.Web.Components
{
    public partial class FileBrowser : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The tree gets a single root node, named after the user.
                folderTree.Nodes.Add(new TreeNode(Page.User.Identity.Name));
                RefreshBlobs();
            }
        }

        private void RefreshBlobs()
        {
            blobsGrid.DataSource = CloudUtils.ListBlobs(Page.User.Identity.Name).ToList();
            blobsGrid.DataKeyNames = new[] { "Name" }; 
            blobsGrid.DataBind();
        }

        protected void fileUploader_UploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {
            CloudUtils.SaveBlob(Page.User.Identity.Name, fileUploader.PostedFile, fileUploader.FileBytes);
            RefreshBlobs();
        }

        protected void blobsGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "SaveAs")
            {
                Response.ClearContent();
                Response.ClearHeaders();
                // CommandArgument holds the row index. Cell 0 is taken as the file name and cell 2
                // as the content type for the response headers.
                Response.ContentType = blobsGrid.Rows[int.Parse(e.CommandArgument.ToString())].Cells[2].Text;
                Response.AddHeader("Content-Disposition", "attachment;filename=" + blobsGrid.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Text);
                Response.WriteFile(CloudUtils.GetLocalFileReference(Page.User.Identity.Name, blobsGrid.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Text));
                Response.Flush();
                Response.Close();
            }
            if(e.CommandName == "Del")
            {
                CloudUtils.RemoveBlob(Page.User.Identity.Name, blobsGrid.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Text);
            }

            // This runs after every command, so after a delete the grid no longer lists the
            // removed blob.
            RefreshBlobs();
        }

        protected void Download_Load(object sender, EventArgs e)
        {
            ScriptManager.GetCurrent(Page).RegisterPostBackControl(sender as ImageButton);
        }

        protected void dropThemes_Load(object sender, EventArgs e)
        {
            // The theme is read from the settings partition named after the user;
            // SetupPersonalFolder writes default there at login when it is missing.
            dropThemes.SelectedValue = CloudUtils.GetValue(Page.User.Identity.Name, "Theme");
        }

        protected void cmdLoad_Click(object sender, EventArgs e)
        {
            CloudUtils.SaveBlob(Page.User.Identity.Name, fileUploader.PostedFile, fileUploader.FileBytes);
            RefreshBlobs();
        }

    }
}
