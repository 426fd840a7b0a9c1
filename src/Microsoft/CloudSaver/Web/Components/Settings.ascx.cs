/*
 * Admin control for company name, URL and logo: fields load from stored settings on first display
 * and are saved only when the page validates.
 */
using System;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web.Components
{
    public partial class Settings : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filled only on first load so posted edits are not overwritten.
            if (!IsPostBack)
            {
                txtCompany.Text = CloudUtils.GetValue("CompanyName");
                txtUrl.Text = CloudUtils.GetValue("CompanyUrl");
            }
        }

        protected void logoValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {            
        }

        protected void cmdSave_Click(object sender, EventArgs e)
        {
            // The logo check feeds the validator, so a rejected upload blocks saving the name and
            // URL; with no file the validator is left as it was.
            if (upload.HasFile)
                logoValidator.IsValid = CloudUtils.CheckAndUploadCompanyLogo(upload.PostedFile, upload.FileBytes);

            if (Page.IsValid)
            {
                CloudUtils.SetValue("CompanyName", txtCompany.Text);
                CloudUtils.SetValue("CompanyUrl", txtUrl.Text);
                lblOk.Visible = true;
            }
        }
        protected void imgFromBlob_Load(object sender, EventArgs e)
        {
            imgFromBlob.ImageUrl = CloudUtils.GetCompanyLogoUrl();
        }
        
    }
}
