/*
 * The tests drive the site's admin pages through Browser as a logged-in admin or as a fresh user,
 * and check the HTML, status codes and redirects that come back. Several tests change site-wide
 * state (company name and logo, users, the language cookie, Web.config) and put back what others
 * depend on in finally blocks. This relies on the tests running one at a time, which the
 * CollectionBehavior attribute in Browser.cs sets.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class AdminTests
{
    /// <summary>
    /// The tests check that this text is absent before a refused upload and present after one.
    /// </summary>
    private const string LogoRefused = "The logo must be an image of at most 230x60 pixels.";

    /// <summary>
    /// The file name is read relative to the current directory, so the PNG files must sit where the
    /// tests run.
    /// </summary>
    private static Browser.Upload Png(string file) => new(file, "image/png", File.ReadAllBytes(file));

    /// <summary>
    /// This takes the src of the first element whose attribute ends in imgFromBlob, or an empty
    /// string if there is none, which would make the later download fail.
    /// </summary>
    private static string LogoUrl(Browser b) => Regex.Match(b.Html, "imgFromBlob\" src=\"([^\"]+)\"").Groups[1].Value;

    [Fact]
    public void CompanySettingsAndLogo()
    {
        var b = Browser.Admin();
        try
        {
            b.Post(("txtCompany", "Test Co"), ("txtUrl", "http://test.example"), ("upload", Png("logo-small.png")), ("cmdSave", "Save"));
            Assert.Matches("lnkCompany\" href=\"http://test.example\">Test Co</a>", b.Get("Default.aspx"));
            // A fresh HttpClient has no login cookie, so this proves the logo's URL can be read
            // anonymously and returns exactly the uploaded bytes.
            Assert.Equal(File.ReadAllBytes("logo-small.png"), new HttpClient().GetByteArrayAsync(LogoUrl(b)).Result);

            b.Get("Admin/Admin.aspx");
            Assert.DoesNotContain(LogoRefused, b.Html);
            b.Post(("txtCompany", "Other Co"), ("txtUrl", "http://test.example"), ("upload", Png("logo-large.png")), ("cmdSave", "Save"));
            Assert.Contains(LogoRefused, b.Html);
            // Three bytes are not an image, so this upload must be refused with the same message
            // as the oversized one.
            b.Post(("txtCompany", "Other Co"), ("txtUrl", "http://test.example"), ("upload", new Browser.Upload("x.png", "image/png", new byte[] { 1, 2, 3 })), ("cmdSave", "Save"));
            Assert.Contains(LogoRefused, b.Html);
            // Both refused saves left the first logo and "Test Co" in place, so a refused logo
            // blocks the whole save, name included.
            Assert.Equal(File.ReadAllBytes("logo-small.png"), new HttpClient().GetByteArrayAsync(LogoUrl(b)).Result);
            Assert.Contains(">Test Co</a>", b.Get("Default.aspx"));
        }
        finally
        {
            b.Get("Admin/Admin.aspx");
            // The path goes four levels up from the test output folder to the site's own blank
            // logo, so the home page check in StartTests still sees the starting values.
            var blank = Path.Combine(AppContext.BaseDirectory, "../../../../site/Objects/Images/companyLogo.png");
            b.Post(("txtCompany", "La mia azienda"), ("txtUrl", "http://www.company.example"), ("upload", Png(blank)), ("cmdSave", "Save"));
        }
    }

    [Fact]
    public void AddUserRefusesWhatTheValidatorsRefuse()
    {
        var b = Browser.Admin();
        (string Name, string Email, string Password, string Message)[] refused =
        {
            ("", "", "", "The name is required."),
            ("newcomer", "not-an-email", "Secret1!", "The email is not valid."),
            ("CloudSaver", "c@mail.example", "Secret1!", "This name is taken or reserved."),
            ("admin", "c@mail.example", "Secret1!", "This name is taken or reserved."),
            ("newcomer", "admin@mail.example", "Secret1!", "This email is already used."),
        };
        // Each row reloads the admin page first, so the posted form carries that page's current
        // hidden fields.
        foreach (var (name, email, password, message) in refused)
        {
            b.Get("Admin/Admin.aspx");
            b.Post(("txtUsername", name), ("txtEmail", email), ("txtPassword", password), ("optRoles", "User"), ("cmdInsert", "Add"));
            Assert.Contains("<li>" + message + "</li>", b.Html);
        }
        // "newcomer" appears in several refused rows, so its absence shows none of those posts
        // added a user.
        Assert.DoesNotContain(">newcomer<", b.Get("Admin/Admin.aspx"));
        // The admin's row may hold any mix of plain and checkbox cells but must end in an empty
        // cell, where a user's row has the Remove link that the delete test looks for.
        Assert.Matches("<td>admin</td>(<td>[^<]*</td>|<td><span[^>]*><input[^>]*/></span></td>)*<td></td>", b.Html);
    }

    [Fact]
    public void EditDisableAndDeleteAUser()
    {
        var user = Browser.NewUser();
        Assert.Contains("Logout</span></a>", user.Html);
        user.Get("Admin/Admin.aspx");
        // A User-role account that opens the admin page is sent to the login page.
        Assert.EndsWith("/Account/Login.aspx", user.Url.AbsolutePath);

        var b = Browser.Admin("Admin/EditUser.aspx?UserID=" + user.Name);
        Assert.Contains("User " + user.Name + "</span>", b.Html);
        Assert.Contains("value=\"" + user.Name + "@mail.example\"", b.Html);
        Assert.Matches("type=\"checkbox\"[^>]*checked=\"checked\"", b.Html);
        Assert.Matches("value=\"User\" checked=\"checked\"", b.Html);
        b.Post(("txtEmail", user.Name + "@changed.example"), ("optRoles", "User"), ("chkEnabled", "on"), ("txtPassword", "Changed1!"), ("cmdDone.x", ""));
        Assert.EndsWith("/Admin/Admin.aspx", b.Url.AbsolutePath);
        Assert.Contains("<td>" + user.Name + "@changed.example</td>", b.Html);
        Assert.Contains("Logout</span></a>", new Browser().Login(user.Name, "Changed1!"));

        b.Get("Admin/EditUser.aspx?UserID=" + user.Name);
        // A browser omits an unchecked checkbox, so leaving out chkEnabled disables the account.
        // Login then fails even with the right password.
        b.Post(("txtEmail", user.Name + "@changed.example"), ("optRoles", "User"), ("txtPassword", ""), ("cmdDone.x", ""));
        Assert.Contains("Your login attempt was not successful", new Browser().Login(user.Name, "Changed1!"));

        b.Get("Admin/EditUser.aspx?UserID=" + user.Name);
        // This re-enables the user as Admin with an empty password. The login with Changed1! still
        // works and reaches the admin form, so an empty password keeps the old one and the role
        // change takes effect.
        b.Post(("txtEmail", user.Name + "@changed.example"), ("optRoles", "Admin"), ("chkEnabled", "on"), ("txtPassword", ""), ("cmdDone.x", ""));
        var again = new Browser();
        again.Login(user.Name, "Changed1!");
        Assert.Contains("txtCompany", again.Get("Admin/Admin.aspx"));

        // opening the delete address alone deletes no one: only the list's Delete button, a postback, does
        b.Get("Admin/EditUser.aspx?UserID=" + user.Name + "&Action=delete");
        Assert.Contains(">" + user.Name + "<", b.Get("Admin/Admin.aspx"));
        // With Singleline, the lazy .*? stops at the first __doPostBack after the user's name
        // cell. It captures the control name and an argument such as Remove$3.
        var delete = Regex.Match(b.Html, "<td>" + user.Name + @"</td>.*?__doPostBack\(&#39;([^&]+)&#39;,&#39;(Remove\$\d+)&#39;", RegexOptions.Singleline);
        b.Post(("__EVENTTARGET", delete.Groups[1].Value), ("__EVENTARGUMENT", delete.Groups[2].Value));
        Assert.EndsWith("/Admin/Admin.aspx", b.Url.AbsolutePath);
        Assert.DoesNotContain(">" + user.Name + "<", b.Html);
    }

    [Fact]
    public void AdminCanNotDemoteDisableOrDeleteItself()
    {
        // The admin's own page is opened with Action=delete, and its Enabled checkbox and Admin
        // role button still come back disabled.
        var b = Browser.Admin("Admin/EditUser.aspx?UserID=admin&Action=delete");
        Assert.Matches("<input[^>]*type=\"checkbox\"[^>]*disabled=\"disabled\"", b.Html);
        Assert.Contains("disabled=\"disabled\" value=\"Admin\" checked=\"checked\"", b.Html);
        // Sending role User without chkEnabled leaves the admin enabled and an Admin, because a
        // fresh login still reaches the admin form.
        b.Post(("txtEmail", "admin@mail.example"), ("optRoles", "User"), ("txtPassword", ""), ("cmdDone.x", ""));
        Assert.EndsWith("/Admin/Admin.aspx", b.Url.AbsolutePath);
        Assert.Contains("txtCompany", Browser.Admin().Html);
    }

    [Fact]
    public void LanguageChangesTheDates()
    {
        var b = Browser.Admin();
        // This reads the first date cell after the admin's name. The pattern \d+/\d+/\d+ fits both
        // the US form and the Italian one.
        string Created() => Regex.Match(b.Html, @"<td>admin</td>.*?<td>(\d+/\d+/\d+)</td>", RegexOptions.Singleline).Groups[1].Value;
        // Language.ashx sends the browser back to the referrer passed here, as the next assertion
        // checks.
        b.Get("Language.ashx?lang=en-US", "Admin/Admin.aspx");
        Assert.EndsWith("/Admin/Admin.aspx", b.Url.AbsolutePath);
        var date = DateTime.ParseExact(Created(), "M/d/yyyy", null);
        b.Get("Language.ashx?lang=it-IT", "Admin/Admin.aspx");
        // The quoted slashes keep a literal "/" whatever the culture's separator, and dd and MM
        // add the zero padding that M/d drops. A single-digit month and day therefore appear
        // padded and swapped in Italian.
        Assert.Equal(date.ToString("dd'/'MM'/'yyyy"), Created());
    }

    [Fact]
    public void AnUploadWithNoFileShowsTheErrorPage()
    {
        var b = Browser.NewUser();
        b.Get("Choice.aspx");
        b.Post(("cmdDev.x", ""));
        b.Post(("cmdLoad", "Upload"));
        // The error page must show a name ending in Exception and a stack trace whose lines start
        // with "at ".
        Assert.Matches("exName\">\\w*Exception - ", b.Html);
        Assert.Matches("exBody\">\\s+at ", b.Html);
        // No "<" inside the trace shows it is shown as encoded text, with no markup in it.
        Assert.DoesNotContain("<", Regex.Match(b.Html, "exBody\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
    }

    [Fact]
    public void PagesGoToHttpsWhenTheRoleHasAnHttpsEndpoint()
    {
        // The endpoints are the role's settings: changing Web.config restarts the site, and a request caught in the
        // restart may be dropped, so each change is given time and then polled for.
        var config = Path.Combine(AppContext.BaseDirectory, "../../../../site/Web.config");
        var text = File.ReadAllText(config);
        // Redirects are not followed, so the 302 status and its Location header can be read.
        var b = new Browser(followRedirects: false);
        HttpStatusCode After(string content, HttpStatusCode wanted)
        {
            // The content is written beside the file and then moved over it, so the site does not
            // read a partly written Web.config.
            File.WriteAllText(config + ".new", content);
            File.Move(config + ".new", config, true);
            // There are up to 60 one-second polls. A dropped request is ignored, and the last
            // status is returned even if the wanted one never came, so the assertion reports it.
            for (var i = 0; i < 60; i++)
            {
                Thread.Sleep(1000);
                try
                {
                    if (b.Get("Default.aspx?x=1") != null && b.Response.StatusCode == wanted)
                        break;
                }
                catch (HttpRequestException) { }
            }
            return b.Response.StatusCode;
        }
        try
        {
            // Adding httpsEndpoint to the endpoint list makes every page answer with a redirect to
            // HTTPS.
            Assert.Equal(HttpStatusCode.Found, After(text.Replace("value=\"httpEndpoint\"", "value=\"httpEndpoint,httpsEndpoint\""), HttpStatusCode.Found));
            Assert.Equal("https://localhost/Default.aspx?x=1", b.Response.Headers.Location.ToString());
        }
        finally
        {
            // This puts the original Web.config back and waits until the page answers 200 again.
            Assert.Equal(HttpStatusCode.OK, After(text, HttpStatusCode.OK));
        }
    }
}
