/*
 * Checks the endpoints for the measured details that the gateway script writes for one record, and
 * CRUD plus per-record filtering for temporary details, through the base class's HTTP helpers.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Lantavia.Stretch.Records;

public class StretchDetailTests : StretchTestBase
{
    private const string Url = Records + "/detail";
    private const string TemporaryUrl = Records + "/temporary-detail";

    [Fact]
    public async Task Details_of_a_record_are_listed_by_time_and_read()
    {
        // The details are not created through the API. They come from the gateway script, which
        // writes the record and its five holes.
        LoadGateway();
        var details = await GetJsonAsync($"{Url}/all?recordId={RecordId}");
        Assert.Equal(new[] { "N1", "N2", "N3", "N4", "N5" },
            details.EnumerateArray().Select(detail => detail.GetProperty("holeLocation").GetString()));
        // An unknown record id yields an empty array rather than an error status.
        Assert.Equal(0, (await GetJsonAsync($"{Url}/all?recordId={Guid.NewGuid()}")).GetArrayLength());

        // The fifth detail in time order is N5, whose hole field reads "5".
        var id = details[4].GetProperty("id").GetString();
        Assert.Equal("5", (await GetJsonAsync($"{Url}/{id}")).GetProperty("hole").GetString());

        // Descending by time puts N5 first. The page is capped at two items, while totalCount
        // reports all five.
        var page = await GetJsonAsync($"{Url}?MaxResultCount=2&Sorting=RecordTime desc");
        Assert.Equal(5, page.GetProperty("totalCount").GetInt32());
        Assert.Equal(2, page.GetProperty("items").GetArrayLength());
        Assert.Equal("N5", page.GetProperty("items")[0].GetProperty("holeLocation").GetString());
    }

    [Fact]
    public async Task Temporary_details_are_created_listed_updated_read_and_deleted()
    {
        var first = await SendJsonAsync(HttpMethod.Post, TemporaryUrl,
            new { recordId = RecordId, holeLocation = "N1", recordTime = "2026-12-01T08:00:00", isQualified = true });
        // N2 has the earlier time, so the list below puts it first even though it was created
        // second.
        await SendJsonAsync(HttpMethod.Post, TemporaryUrl, new { recordId = RecordId, holeLocation = "N2", recordTime = "2026-12-01T07:00:00" });
        // This detail belongs to another record, so the RecordId filter below must leave it out
        // and the count stays at two.
        await SendJsonAsync(HttpMethod.Post, TemporaryUrl, new { recordId = Guid.NewGuid(), holeLocation = "X1" });

        var list = await GetJsonAsync($"{TemporaryUrl}?RecordId={RecordId}");
        Assert.Equal(2, list.GetProperty("totalCount").GetInt32());
        Assert.Equal("N2", list.GetProperty("items")[0].GetProperty("holeLocation").GetString());

        var id = first.GetProperty("id").GetString();
        // The update body carries no recordId, yet the response keeps the original one.
        var updated = await SendJsonAsync(HttpMethod.Put, $"{TemporaryUrl}/{id}",
            new { holeLocation = "N1b", recordTime = "2026-12-01T08:00:00", a110Pressure = 4.3 });
        Assert.Equal(RecordId, updated.GetProperty("recordId").GetString());
        var read = await GetJsonAsync($"{TemporaryUrl}/{id}");
        Assert.Equal("N1b", read.GetProperty("holeLocation").GetString());
        Assert.Equal(4.3, read.GetProperty("a110Pressure").GetDouble());

        await SendJsonAsync(HttpMethod.Delete, $"{TemporaryUrl}/{id}");
        Assert.False((await Http.GetAsync($"{TemporaryUrl}/{id}")).IsSuccessStatusCode);
    }
}
