/*
 * This fixture starts the site with the repository's start script on a free loopback port and
 * waits until the sign-in page answers. It kills the script's process tree when xUnit disposes the
 * collection. Browser acts as one visitor: it reads a page, copies its form fields, and posts them
 * back with the test's values.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// The site as `start` serves it on a free port, for all the tests.
public sealed class Site : IDisposable {
    public const string Layouts = "/_layouts/15/TalviRex/";
    public readonly string Url, MailDir;
    readonly Process start;

    public Site() {
        string root = AppContext.BaseDirectory;
        // The search climbs from the test output folder up through its parents until one holds the
        // start script.
        while (!File.Exists(Path.Combine(root, "start")))
            root = Path.GetDirectoryName(root)!;
        // Port 0 asks the system for a free port, which is read and then released so the script
        // can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}";
        MailDir = Path.Combine(root, "out", "mail", "new");
        start = Process.Start(new ProcessStartInfo("bash", $"start {port}") { WorkingDirectory = root })!;
        using var client = new HttpClient();
        // The loop makes up to 300 tries a second apart, about five minutes; the Sleep in the
        // increment runs only after a failed try.
        for (int second = 0; second < 300; second++, Thread.Sleep(1000))
            try {
                if (client.GetAsync(Url + Layouts + "login.aspx").Result.IsSuccessStatusCode)
                    return;
            } catch (AggregateException) { }
        throw new TimeoutException("The site did not start.");
    }

    /// <summary>
    /// Passing true kills the whole process tree, including the server the script launched, not
    /// just bash.
    /// </summary>
    public void Dispose() => start.Kill(true);
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// One visitor with its own cookies.
public class Browser(Site site) {
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() });

    /// <summary>
    /// A "u" followed by 32 hex digits, so every call gives a name no earlier test used.
    /// </summary>
    public static string NewUser() => "u" + Guid.NewGuid().ToString("N");

    public Task<HttpResponseMessage> Get(string page, string web = "") => client.GetAsync(site.Url + web + Site.Layouts + page);

    public async Task<string> Read(string page, string web = "") => await (await Get(page, web)).Content.ReadAsStringAsync();

    // Posts the page's form: its hidden fields, its first button, and each value into the input whose name ends in $key.
    public async Task<string> Post(string page, params (string Key, string Value)[] values) {
        var form = new Dictionary<string, string>();
        bool button = false;
        foreach (Match input in Regex.Matches(await Read(page), "<input [^>]*>")) {
            // This gives an empty string when the attribute is missing, and it decodes entities
            // such as &amp; in values.
            string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(input.Value, $" {name}=\"([^\"]*)\"").Groups[1].Value);
            string type = Attribute("type"), name = Attribute("name");
            // Hidden fields such as the view state are always sent, but only the first submit
            // button is, so the post acts as a click on that button; && binds tighter than ||.
            if (type == "hidden" || type == "submit" && !button)
                form[name] = Attribute("value");
            button |= type == "submit";
            // Keys match on the suffix after '$', so "UserName" fills a nested control name; a key
            // with no matching input is never sent.
            foreach (var (key, value) in values)
                if (name.EndsWith("$" + key))
                    form[name] = value;
        }
        // The post always goes to the root web's layouts page, after the GET above; the client's
        // cookies go with both requests.
        var response = await client.PostAsync(site.Url + Site.Layouts + page, new FormUrlEncodedContent(form));
        return await response.Content.ReadAsStringAsync();
    }

    public Task<string> Register(string user, string password) =>
        Post("register.aspx", ("UserName", user), ("Password", password), ("ConfirmPassword", password), ("Email", user + "@example.test"));

    // Whether the sign-in is accepted: it then leads to the default page, change password.
    public async Task<bool> SignIn(string user, string password) =>
        (await Post("login.aspx", ("UserName", user), ("Password", password))).Contains("ChangePasswordPushButton");
}
