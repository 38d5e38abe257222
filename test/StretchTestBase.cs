/*
 * Starts the program in memory for each test class instance, pointing its connection string at a
 * new SQLite file in the temp folder. Tests call it through HttpClient helpers that parse JSON, or
 * write to the file directly with SQL. Disposal releases the client, the host and the pooled
 * connections before deleting the file.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;

namespace Zalvotia.Lantavia.Stretch;

/// <summary>
/// The program through HTTP, each test class instance on its own SQLite file.
/// </summary>
public abstract class StretchTestBase : IDisposable
{
    /// <summary>
    /// The record that stubs/gateway.sql writes, with five qualified details.
    /// </summary>
    protected const string RecordId = "7e0c5b9a-2d4f-4e6b-8a1c-3f5d7b9e1a2c";

    /// <summary>
    /// The common route prefix that the record and detail test classes build on.
    /// </summary>
    protected const string Records = "/api/ics/stretch/records";

    /// <summary>
    /// A fresh GUID per instance, so parallel tests never share a database file.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"stretch-test-{Guid.NewGuid():N}.db");
    private readonly WebApplicationFactory<Program> _factory;

    protected StretchTestBase()
    {
        // Overrides the Default connection string so the host uses this instance's file.
        _factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
            builder.UseSetting("ConnectionStrings:Default", $"Data Source={_databasePath}"));
        Http = _factory.CreateClient();
    }

    protected HttpClient Http { get; }

    /// <summary>
    /// Runs SQL on the program's database, as the terminals' gateway does.
    /// </summary>
    protected void Sql(string sql)
    {
        // Opens a separate connection outside the program, so anything it writes is visible to the
        // next request.
        using var connection = new SqliteConnection($"Data Source={_databasePath}");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    protected void LoadGateway()
    {
        // The script is read relative to the current directory at test run time.
        Sql(File.ReadAllText("gateway.sql"));
    }

    protected async Task<JsonElement> GetJsonAsync(string url)
    {
        return await ReadJsonAsync(await Http.GetAsync(url));
    }

    protected async Task<JsonElement> SendJsonAsync(HttpMethod method, string url, object body = null)
    {
        // Without a body the request is sent with no content, as the query-string-only posts need.
        var request = new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) };
        return await ReadJsonAsync(await Http.SendAsync(request));
    }

    private static async Task<JsonElement> ReadJsonAsync(HttpResponseMessage response)
    {
        // A failed status throws here, which is why tests that expect failure call Http directly.
        response.EnsureSuccessStatusCode();
        var text = await response.Content.ReadAsStringAsync();
        // An empty response body yields a default JsonElement instead of a parse error.
        return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement;
    }

    public void Dispose()
    {
        Http.Dispose();
        _factory.Dispose();
        // Pooled connections would keep the file open, so the delete is likely to fail without
        // this.
        SqliteConnection.ClearAllPools();
        File.Delete(_databasePath);
    }
}
