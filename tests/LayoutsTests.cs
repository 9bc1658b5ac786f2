/*
 * These tests cover the links on the sign-in page, the register page's reachability, and the
 * redirect of anonymous visitors away from a secured page, all read from the served HTML.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class LayoutsTests(Site site) {
    /// <summary>
    /// This returns the whole anchor, or an empty string when no anchor with that id has exactly
    /// this shape, so Equal compares the markup exactly.
    /// </summary>
    static string Link(string html, string id) => Regex.Match(html, $"<a id=\"{id}\" href=\"([^\"]*)\">([^<]*)</a>").Value;

    [Fact]
    public async Task SignInLinksLeadToTheWebThatSourceNames() {
        // The web argument puts /sites/team before the layouts folder, and Source names a page in
        // that same web.
        string html = await new Browser(site).Read("login.aspx?Source=/sites/team/default.aspx", "/sites/team");
        string web = site.Url + "/sites/team" + Site.Layouts;
        Assert.Equal($"<a id=\"passwordrecoverylink\" href=\"{web}passwordrecovery.aspx\">Forgot your password?</a>", Link(html, "passwordrecoverylink"));
        // The register link carries Source on, URL-encoded, so each '/' appears as %2f.
        Assert.Equal($"<a id=\"registerlink\" href=\"{web}register.aspx?Source=%2fsites%2fteam%2fdefault.aspx\">Register</a>", Link(html, "registerlink"));
    }

    [Fact]
    public async Task SignInLinksWithoutSourceLeadToTheRootWeb() {
        string html = await new Browser(site).Read("login.aspx");
        string web = site.Url + Site.Layouts;
        Assert.Contains($"href=\"{web}passwordrecovery.aspx\"", Link(html, "passwordrecoverylink"));
        // Without Source, the register link still gets Source=%2f, that is the root path "/".
        Assert.Contains($"href=\"{web}register.aspx?Source=%2f\"", Link(html, "registerlink"));
    }

    [Fact]
    public async Task RegisterLinkOpensTheRegisterPage() {
        var browser = new Browser(site);
        string html = await browser.Read("login.aspx?Source=/sites/team/default.aspx", "/sites/team");
        string href = Regex.Match(Link(html, "registerlink"), "href=\"([^\"]*)\"").Groups[1].Value;
        // A plain HttpClient has no cookies, so this also shows the register page opens for an
        // anonymous visitor; the href is absolute.
        var response = await new HttpClient().GetAsync(href);
        Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("Sign Up for Your New Account", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ChangePasswordSendsAnAnonymousVisitorToSignIn() {
        var response = await new Browser(site).Get("changepassword.aspx");
        // HttpClient follows redirects, so RequestUri is the final page reached, not
        // changepassword.aspx.
        Assert.Equal(site.Url + Site.Layouts + "login.aspx", response.RequestMessage!.RequestUri!.ToString());
        Assert.Contains("signInControl$LoginButton", await response.Content.ReadAsStringAsync());
    }
}
