using System.Diagnostics;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// The tests share one running site and its store, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iRs2.Tests;

// The site that test.sh started on a fresh copy of src/iRs2: IRS2_URL is its page, IRS2_SITE its folder.
public static class Site
{
    static readonly HttpClient Http = new();
    /// <summary>
    /// These defaults are used when the variables are unset, as when tests run against a site
    /// started by hand.
    /// </summary>
    static readonly string Url = Environment.GetEnvironmentVariable("IRS2_URL") ?? "http://127.0.0.1:8080/Default.aspx";
    static readonly string Folder = Environment.GetEnvironmentVariable("IRS2_SITE") ?? "../../../../../src/iRs2";

    public const string Group = "BJ20261201";

    public static JsonNode Send(string query, HttpContent? content = null)
    {
        // .Result blocks, which keeps every test synchronous; the tests run one at a time anyway.
        var response = Http.PostAsync(Url + query, content ?? new StringContent("")).Result;
        return JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!;
    }

    // A request with JSON=..., as the app sends the look-ups.
    public static JsonNode Json(string type, string json) =>
        Send("?type=" + type, new FormUrlEncodedContent(new Dictionary<string, string> { ["JSON"] = json }));

    // A save with form fields "a=1&b=2", as the app sends them.
    public static JsonNode Form(string type, string fields) =>
        Send("?type=" + type, new FormUrlEncodedContent(Fields(fields)));

    public static Dictionary<string, string> Fields(string fields) =>
        fields.Split('&').Select(f => f.Split('=', 2)).ToDictionary(f => f[0], f => f[1]);

    // The rows of a list answer, each as "field" values joined by commas.
    public static string Column(JsonNode answer, string field)
    {
        Assert.Equal(1, (int)answer["retcode"]!);
        // A row missing the field contributes an empty string between the commas.
        return string.Join(",", answer["data"]!.AsArray().Select(row => row![field]?.ToString()));
    }

    /// <summary>
    /// GetBzNo creates the report on the first call, so every test gets the same report for group
    /// and guide 1.
    /// </summary>
    public static string Ibz() => (string)Json("guidejs_GetBzNo", $"{{\"groupno\":\"{Group}\",\"personid\":\"1\",\"person\":\"张导\"}}")["ibz"]!;

    // The photo folder, connection string "file" of web.config.
    public static string PhotoFolder =>
        Regex.Match(File.ReadAllText(Path.Combine(Folder, "web.config")), "name=\"file\" connectionString=\"([^\"]*)\"").Groups[1].Value;

    // One query on the site's store through the sqlite3 shell, for what no request reads back.
    public static string Sql(string query)
    {
        var start = new ProcessStartInfo("sqlite3") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(Folder, "App_Data", "irs2.db"));
        start.ArgumentList.Add(query);
        using var process = Process.Start(start)!;
        // Output is read to the end before WaitForExit, so a full pipe cannot leave the shell
        // waiting while the test waits for it to exit.
        string output = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        return output;
    }
}
