/*
 * The tests check the site's starting state: the home page with its company link, year, language
 * link and logo, the admin account that the first run creates, and login and logout.
 */
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    [Fact]
    public void HomePageShowsLogoCompanyYearAndLinks()
    {
        var b = new Browser();
        var html = b.Get("Default.aspx");
        Assert.Matches("<a id=\"[^\"]*lnkCompany\" href=\"http://www.company.example\">La mia azienda</a>", html);
        // The year comes from the test machine's clock, so it matches only when that agrees with
        // the server's.
        Assert.Contains(">" + DateTime.Now.Year + "</span>", html);
        Assert.Contains("Login</span></a>", html);
        Assert.Contains("Language.ashx?lang=it-IT", html);
        var logo = Regex.Match(html, "<img id=\"[^\"]*imgFromBlob\" src=\"([^\"]+)\"").Groups[1].Value;
        b.Get(logo);
        Assert.Equal("image/png", b.Response.Content.Headers.ContentType.MediaType);
        // 0x89 is the first byte of the PNG signature.
        Assert.Equal(0x89, b.Response.Content.ReadAsByteArrayAsync().Result[0]);
    }

    [Fact]
    public void FirstRunMadeTheAdminAccount()
    {
        var b = new Browser();
        // The account is "admin", so this login shows user names are matched without regard to
        // case.
        b.Login("Admin", "Passw0rd!");
        b.Get("Admin/Admin.aspx");
        Assert.EndsWith("/Admin/Admin.aspx", b.Url.AbsolutePath);
        Assert.Contains("txtCompany", b.Html);
    }

    [Fact]
    public void LoginRefusesAWrongPasswordAndLogoutLogsOut()
    {
        var b = new Browser();
        b.Login("admin", "wrong");
        Assert.Contains("Your login attempt was not successful", b.Html);
        b.Login("admin", "Passw0rd!");
        Assert.Contains("Logout</span></a>", b.Html);
        // Logout is a postback whose event target is the login status control's name, taken from
        // its __doPostBack link.
        b.Post(("__EVENTTARGET", Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]*loginStatus[^&]*)").Groups[1].Value));
        Assert.Contains("Login</span></a>", b.Html);
        b.Get("Admin/Admin.aspx");
        Assert.EndsWith("/Account/Login.aspx", b.Url.AbsolutePath);
    }
}
