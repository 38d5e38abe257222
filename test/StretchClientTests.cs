/*
 * Drives the terminal (client) endpoint over HTTP through the shared base, creating two terminals
 * and then reading, paging, sorting, updating and deleting one of them, with each step checked on
 * the returned JSON.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Lantavia.Stretch.Clients;

public class StretchClientTests : StretchTestBase
{
    private const string Url = "/api/ics/stretch/clients/client";

    [Fact]
    public async Task Terminals_are_created_read_listed_updated_and_deleted()
    {
        // T-02 is created first, so insertion order differs from name order and the sorting checks
        // below mean something.
        await SendJsonAsync(HttpMethod.Post, Url, new { name = "T-02" });
        var created = await SendJsonAsync(HttpMethod.Post, Url, new { name = "T-01" });
        var id = created.GetProperty("id").GetString();
        Assert.Equal("T-01", (await GetJsonAsync($"{Url}/{id}")).GetProperty("name").GetString());

        // Descending by name gives T-02 then T-01, so skipping one leaves T-01. totalCount still
        // counts both rows, not just the page.
        var page = await GetJsonAsync($"{Url}?MaxResultCount=1&SkipCount=1&Sorting=Name desc");
        Assert.Equal(2, page.GetProperty("totalCount").GetInt32());
        Assert.Equal("T-01", page.GetProperty("items")[0].GetProperty("name").GetString());
        // Without Sorting the list is by name.
        Assert.Equal("T-01", (await GetJsonAsync($"{Url}?MaxResultCount=1")).GetProperty("items")[0].GetProperty("name").GetString());

        var updated = await SendJsonAsync(HttpMethod.Put, $"{Url}/{id}", new { name = "T-01b" });
        Assert.Equal("T-01b", updated.GetProperty("name").GetString());

        await SendJsonAsync(HttpMethod.Delete, $"{Url}/{id}");
        // Uses Http directly because the helpers throw on a failed status.
        Assert.False((await Http.GetAsync($"{Url}/{id}")).IsSuccessStatusCode);
    }
}
