using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A user's browser on the site that ./serve test started: it keeps cookies and posts the forms back as ASP.NET expects.
public class Browser
{
    public record Upload(string FileName, string ContentType, byte[] Data);

    private readonly HttpClient http;
    public HttpResponseMessage Response { get; private set; }
    public string Html { get; private set; }
    public Uri Url => Response.RequestMessage.RequestUri;

    public Browser(bool followRedirects = true)
    {
        http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = followRedirects })
        { BaseAddress = new Uri("http://localhost:8080/") };
    }

    public string Get(string url, string referrer = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        if (referrer != null)
            request.Headers.Referrer = new Uri(http.BaseAddress, referrer);
        return Send(request);
    }

    // Posts the current page's form back with its hidden fields and the given ones; a name is matched against the end
    // of a field's full name, and "name.x" clicks an image button.
    public string Post(params (string Name, object Value)[] fields) => PostTo(Url, fields);

    public string PostTo(Uri action, params (string Name, object Value)[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            if (!fields.Any(f => f.Name == m.Groups[1].Value))
                form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
        foreach (var (name, value) in fields)
        {
            var click = name.EndsWith(".x");
            var key = click ? name[..^2] : name;
            var match = Regex.Match(Html, "name=\"([^\"]*\\$)?" + Regex.Escape(key) + "\"");
            var full = match.Success ? match.Groups[1].Value + key : key;
            if (value is Upload file)
            {
                var part = new ByteArrayContent(file.Data);
                part.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                form.Add(part, full, file.FileName);
            }
            else if (click)
            {
                form.Add(new StringContent("1"), full + ".x");
                form.Add(new StringContent("1"), full + ".y");
            }
            else
                form.Add(new StringContent((string)value), full);
        }
        var request = new HttpRequestMessage(HttpMethod.Post, action) { Content = form };
        request.Headers.Referrer = Url;
        return Send(request);
    }

    public string Login(string user, string password)
    {
        Get("Account/Login.aspx");
        return Post(("UserName", user), ("Password", password), ("LoginButton", "Log In"));
    }

    // The admin's browser, logged in, on the given page.
    public static Browser Admin(string page = "Admin/Admin.aspx")
    {
        var b = new Browser();
        b.Login("admin", "Passw0rd!");
        b.Get(page);
        return b;
    }

    // Adds a user with role User and password Secret1! through the admin page; the new user's browser, logged in, is returned.
    public static Browser NewUser()
    {
        var admin = Admin();
        var name = "u" + Guid.NewGuid().ToString("N")[..8];
        admin.Post(("txtUsername", name), ("txtEmail", name + "@mail.example"), ("txtPassword", "Secret1!"), ("optRoles", "User"), ("cmdInsert", "Add"));
        Assert.Contains(">" + name + "<", admin.Html);
        var user = new Browser { Name = name };
        user.Login(name, "Secret1!");
        return user;
    }

    public string Name { get; private set; }

    private string Send(HttpRequestMessage request)
    {
        Response = http.Send(request);
        return Html = Response.Content.ReadAsStringAsync().Result;
    }
}
