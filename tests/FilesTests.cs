/*
 * The tests cover the per-user file area: choosing an area on the Choice page, the files copied in
 * from the content store, and upload, download, delete and theme changes on the Files page. Each
 * test works with its own new user from Browser.NewUser, so one test's blobs never show in
 * another's list.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class FilesTests
{
    /// <summary>
    /// Before an area is chosen, Files.aspx redirects to Choice.aspx. Clicking the cmd&lt;area&gt;
    /// image button then lands on Files.aspx.
    /// </summary>
    private static Browser WithArea(string area)
    {
        var b = Browser.NewUser();
        b.Get("Files.aspx");
        Assert.EndsWith("/Choice.aspx", b.Url.AbsolutePath);
        b.Post(("cmd" + area + ".x", ""));
        Assert.EndsWith("/Files.aspx", b.Url.AbsolutePath);
        return b;
    }

    [Fact]
    public void ChoosingAnAreaCopiesItsFiles()
    {
        // the store lists an entry that it fails to serve: the copy stops there, and the site must stay up
        var unavailable = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/contentstore/dev/zz-unavailable"));
        try
        {
            var b = WithArea("Dev");
            // The copied files may appear only after the page has returned, so the list is
            // reloaded up to 30 times, every half second, until both names show.
            for (var i = 0; i < 30 && !(b.Html.Contains(">guidelines.txt<") && b.Html.Contains(">build-notes.md<")); i++)
            {
                Thread.Sleep(500);
                b.Get("Files.aspx");
            }
            Assert.Contains(">guidelines.txt<", b.Html);
            Assert.Contains(">build-notes.md<", b.Html);
            Assert.DoesNotContain(">server-checklist.txt<", b.Html);
            // After a further second, Choice.aspx still redirects to Files, so the site is up and
            // the area choice was kept.
            Thread.Sleep(1000);
            b.Get("Choice.aspx");
            Assert.EndsWith("/Files.aspx", b.Url.AbsolutePath);
        }
        finally
        {
            unavailable.Delete();
        }
    }

    [Fact]
    public void UploadDownloadAndDelete()
    {
        var b = WithArea("ITPro");
        b.Post(("fileUploader", new Browser.Upload("a.txt", "text/plain", Encoding.UTF8.GetBytes("first file"))), ("cmdLoad", "Upload"));
        b.Post(("fileUploader", new Browser.Upload("b.csv", "text/csv", Encoding.UTF8.GetBytes("x,y"))), ("cmdLoad", "Upload"));
        // The 10-byte "first file" shows as 1KB, so sizes are rounded up to whole kilobytes.
        Assert.Matches("<td>a.txt</td><td>1KB</td><td>text/plain</td>", b.Html);
        Assert.Contains(">" + b.Name + "<", b.Html);

        // the download button is registered for a full postback, and has an id, without which the client script posts it asynchronously
        var download = Regex.Match(b.Html, "<td>a.txt</td>.*?name=\"([^\"]+)\"", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("'" + download + "'", Regex.Match(b.Html, @"_updateControls\(.*").Value);
        Assert.Contains("name=\"" + download + "\" id=", b.Html);
        // The download answers with the raw bytes, their content type and the original file name.
        b.Post((download + ".x", ""));
        Assert.Equal("first file", b.Html);
        Assert.Equal("text/plain", b.Response.Content.Headers.ContentType.MediaType);
        Assert.Equal("a.txt", b.Response.Content.Headers.ContentDisposition.FileName);

        var stranger = new Browser();
        // A browser without the owner's login gets 404 at the blob's path, so the user's container
        // is not public.
        stranger.Get("blobs/" + b.Name + "/a.txt");
        Assert.Equal(System.Net.HttpStatusCode.NotFound, stranger.Response.StatusCode);
        b.Get("Files.aspx");
        var del = Regex.Match(b.Html, @"<td>b.csv</td>.*?__doPostBack\(&#39;([^&]+)&#39;,&#39;(Del\$\d+)&#39;", RegexOptions.Singleline);
        b.Post(("__EVENTTARGET", del.Groups[1].Value), ("__EVENTARGUMENT", del.Groups[2].Value));
        Assert.DoesNotContain(">b.csv<", b.Html);
        Assert.Contains(">a.txt<", b.Get("Files.aspx"));
        // A fresh GET still lacks b.csv, so the delete reached storage and not only the returned
        // page.
        Assert.DoesNotContain(">b.csv<", b.Html);
    }

    [Fact]
    public void ThemeChangeStays()
    {
        var b = WithArea("Dev");
        Assert.Contains("App_Themes/default/style.css", b.Html);
        // The theme form is posted straight to Language.ashx. The later GET shows the dark theme
        // is kept beyond the response to that post.
        b.PostTo(new Uri(b.Url, "Language.ashx"), ("dropThemes", "dark"), ("cmdChangeTheme.x", ""));
        Assert.Contains("App_Themes/dark/style.css", b.Html);
        Assert.Contains("<option selected=\"selected\" value=\"dark\">", b.Get("Files.aspx"));
        Assert.Contains("App_Themes/dark/style.css", b.Html);
    }
}
