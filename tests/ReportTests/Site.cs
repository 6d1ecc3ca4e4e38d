using System.Net;
using System.Text.RegularExpressions;

namespace ReportTests;

// A browser of the served site: one session's cookies, and the page it last received.
public sealed class Site
{
    public const string AllKeys = "CustID=null&CustNm=null&SampleNo=null&Status=All&FromDate=null&ToDate=null";
    private static readonly string BaseUrl = Environment.GetEnvironmentVariable("LAB_URL") ?? "http://127.0.0.1:8080/";
    private readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };

    public string Html { get; private set; } = "";
    public Uri? Address { get; private set; }

    public static async Task<Site> SignIn(string user, string password)
    {
        var site = new Site();
        await site.Get("frmLogin.aspx");
        await site.Post("frmLogin.aspx", new() { ["txtUserNm"] = user, ["txtPassword"] = password, ["btnLogin"] = "Sign in" });
        return site;
    }

    public Task Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    // Posts the form of the page last received, its hidden fields included, as the browser does.
    public Task Post(string path, Dictionary<string, string> fields)
    {
        foreach (Match hidden in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            fields.TryAdd(hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value));
        return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(fields) });
    }

    // Chooses the custom report: the radio button's AutoPostBack.
    public Task ChooseCustomReport(string query) =>
        Post("ChemicalReport.aspx?" + query, new() { ["__EVENTTARGET"] = "rdbtnCustomReport", ["ReportType"] = "rdbtnCustomReport" });

    // The text of every row that holds no other row, its cells joined by " | ".
    public List<string> Rows() =>
        Regex.Matches(Html, "<tr[^>]*>((?:(?!<tr).)*?)</tr>", RegexOptions.Singleline)
            .Select(row => string.Join(" | ", Regex.Matches(row.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                .Select(cell => WebUtility.HtmlDecode(Regex.Replace(cell.Groups[1].Value, "<[^>]*>", "")).Trim())))
            .ToList();

    public bool Shows(string id) => Html.Contains($"id=\"{id}\"");

    private async Task Send(HttpRequestMessage request)
    {
        using var response = await client.SendAsync(request);
        Assert.True(response.IsSuccessStatusCode, $"{request.RequestUri}: {(int)response.StatusCode}");
        Address = response.RequestMessage!.RequestUri;
        Html = await response.Content.ReadAsStringAsync();
    }
}
