using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Starts the site with `start` on a free port for all the tests.
public sealed class Site : IDisposable {
    public const string Layouts = "/_layouts/15/TalviRex/";
    public readonly string Url;
    public readonly string MailDir;
    readonly Process start;

    public Site() {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start")))
            root = Path.GetDirectoryName(root)!;
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}";
        MailDir = Path.Combine(root, "out", "mail", "new");
        start = Process.Start(new ProcessStartInfo("bash", $"start {port}") { WorkingDirectory = root })!;
        using var client = new HttpClient();
        for (int second = 0; ; second++) {
            try {
                if (client.GetAsync(Url + Layouts + "login.aspx").Result.IsSuccessStatusCode)
                    return;
            } catch (AggregateException) when (second < 300) {
            }
            Thread.Sleep(1000);
        }
    }

    public void Dispose() => start.Kill(true);
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// One visitor with its own cookies.
public class Browser(Site site) {
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() });

    public Task<HttpResponseMessage> Get(string page, string web = "") => client.GetAsync(site.Url + web + Site.Layouts + page);

    public async Task<string> Read(string page, string web = "") => await (await Get(page, web)).Content.ReadAsStringAsync();

    // Posts the page's form: its hidden fields, its first button, and each value for the input whose name ends in $key.
    public async Task<string> Post(string page, params (string Key, string Value)[] values) {
        string html = await Read(page);
        var form = new Dictionary<string, string>();
        bool button = false;
        foreach (Match input in Regex.Matches(html, "<input [^>]*>")) {
            string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(input.Value, $" {name}=\"([^\"]*)\"").Groups[1].Value);
            string type = Attribute("type"), name = Attribute("name");
            if (type == "hidden" || type == "submit" && !button)
                form[name] = Attribute("value");
            button |= type == "submit";
            foreach (var (key, value) in values)
                if (name.EndsWith("$" + key))
                    form[name] = value;
        }
        var response = await client.PostAsync(site.Url + Site.Layouts + page, new FormUrlEncodedContent(form));
        return await response.Content.ReadAsStringAsync();
    }

    public Task<string> Register(string user, string password, string email) =>
        Post("register.aspx", ("UserName", user), ("Password", password), ("ConfirmPassword", password), ("Email", email));

    public Task<string> SignIn(string user, string password) => Post("login.aspx", ("UserName", user), ("Password", password));
}
