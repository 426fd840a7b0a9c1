/*
 * Lets an administrator view and edit one membership user, named by the UserID request value. On a
 * first load it either deletes that user or fills the form with the user's e-mail, approval flag
 * and role. Deletion needs three things: Action is delete, the request arrived by cross-page post,
 * and the target is not the signed-in user. The done button writes password, e-mail, approval and
 * role back, then returns to the admin list. CurrentUser is looked up on every request, postbacks
 * included, so the click handler can use it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web.Admin
{
    public partial class EditUser : LocalizedPage
    {
        public string UserID { get; set; }
        public MembershipUser CurrentUser { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // An unknown or missing UserID leaves CurrentUser unusable. On a first load the
                // next member access throws, and the catch sends the browser back to the admin
                // list.
                CurrentUser = Membership.GetUser(UserID = Request["UserID"]);

                if (!IsPostBack)
                {
                    string action = Request["Action"];
                    if (action != null && action == "delete" && PreviousPage != null && CurrentUser.UserName != Page.User.Identity.Name)
                    {
                        Membership.DeleteUser(CurrentUser.UserName);
                        Response.Redirect("~/Admin/Admin.aspx");
                    }
                    else
                    {
                        // Administrators cannot change their own role or approval, so those
                        // controls are disabled on their own record. cmdDone_Click keeps the same
                        // rule.
                        if (CurrentUser.UserName == Page.User.Identity.Name)
                        {
                            optRoles.Enabled = chkEnabled.Enabled = false;
                        }

                        lblHead.Text = string.Format(lblHead.Text, CurrentUser.UserName);
                        txtEmail.Text = CurrentUser.Email;
                        chkEnabled.Checked = CurrentUser.IsApproved;
                        // The Admin option is taken to be at index 0 of the radio list and the
                        // other role at index 1.
                        optRoles.SelectedIndex = Roles.IsUserInRole(CurrentUser.UserName, "Admin") ? 0 : 1;
                    }
                }
            }
            catch (Exception)
            {
                Response.Redirect("~/Admin/Admin.aspx");
            }
        }

        protected void cmdDone_Click(object sender, ImageClickEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPassword.Text))
            {
                // The new password is set in two steps. The password is first reset to a generated
                // value, and that value is then passed as the old password, because ChangePassword
                // requires the current one.
                var resetpwd = CurrentUser.ResetPassword();
                CurrentUser.ChangePassword(resetpwd, txtPassword.Text);
            }

            if (txtEmail.Text != CurrentUser.Email)
                CurrentUser.Email = txtEmail.Text;

            if (CurrentUser.UserName != Page.User.Identity.Name)
            {
                if (chkEnabled.Checked != CurrentUser.IsApproved) CurrentUser.IsApproved = chkEnabled.Checked;
                // Role edits run only when the user is not already in the selected role. Every
                // existing role is then replaced by that single role.
                if (!Roles.IsUserInRole(CurrentUser.UserName, optRoles.SelectedValue))
                {
                    Roles.RemoveUserFromRoles(CurrentUser.UserName, Roles.GetRolesForUser(CurrentUser.UserName));
                    Roles.AddUserToRole(CurrentUser.UserName, optRoles.SelectedValue);
                }
            }
            
            // The e-mail and approval changes above only reach the membership store through this
            // call.
            Membership.UpdateUser(CurrentUser);
            Response.Redirect("~/Admin/Admin.aspx");
        }
    }
}
