/*
 * Admin control that lists all membership users in a grid and adds new users with one role. The
 * grid is rebound on every load; custom validators reject taken usernames and emails before the
 * user is created, and a Remove command hands the row's key to the edit page for deletion.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web.Components
{
    public partial class Users : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Password is a fixed placeholder, never the user's real value.
            usersGrid.DataSource = Membership.GetAllUsers().Cast<MembershipUser>().
                Select(p => new
                {
                    Username = p.UserName,
                    Email = p.Email,
                    Password = "xxx",
                    Approved = p.IsApproved,
                    Created = p.CreationDate.ToShortDateString(),
                });
            
            usersGrid.DataBind();
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The lookup is lowercased, and "cloudsaver" in any case is reserved, e.g.
            // "CLOUDSAVER" fails.
            if (Membership.GetUser(txtUsername.Text.ToLower()) != null || txtUsername.Text.ToLower() == "cloudsaver")
                args.IsValid = false;
        }
        protected void CustomValidator2_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (!String.IsNullOrEmpty(Membership.GetUserNameByEmail(txtEmail.Text)))
                args.IsValid = false;
        }
        protected void cmdInsert_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                MembershipUser newUser = Membership.CreateUser(txtUsername.Text, txtPassword.Text, txtEmail.Text);
                // CreateUser throws on failure, so the role step runs only for a created user.
                Roles.AddUserToRole(newUser.UserName, optRoles.SelectedValue);
                Response.Redirect("~/Admin/Admin.aspx");
            }
        }
        protected void usersGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is the row index, mapped through DataKeys to the row's key and
            // URL-encoded.
            if (e.CommandName == "Remove")
                Server.Transfer("~/Admin/EditUser.aspx?UserID=" + HttpUtility.UrlEncode((string)usersGrid.DataKeys[Convert.ToInt32(e.CommandArgument)].Value) + "&Action=delete");
        }
        protected void usersGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 1 is compared with the signed-in name; on a match the last cell is emptied.
                if (Page.User.Identity.Name == e.Row.Cells[1].Text)
                    e.Row.Cells[e.Row.Cells.Count - 1].Text = "";                  
            }
        }

    }
}
