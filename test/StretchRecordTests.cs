/*
 * Tests the stretch record endpoints against the record loaded by the gateway script. They cover
 * reading, filtered listing, updating extra properties, closing, resetting, statistics by month,
 * qualification through check-alarm, and retransmission from temporary details. Some tests edit
 * the SQLite tables directly to set up cases the API offers no route for.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Lantavia.Stretch.Records;

public class StretchRecordTests : StretchTestBase
{
    private const string Url = Records + "/record";
    /// <summary>
    /// The client id that the gateway record is listed under, as the filter count of one shows.
    /// </summary>
    private const string ClientId = "3a1f6c2e-0b6d-4c52-9d7a-1e2f3a4b5c6d";

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts on its own fresh database
    /// with the gateway record loaded.
    /// </summary>
    public StretchRecordTests()
    {
        LoadGateway();
    }

    /// <summary>
    /// Runs check-alarm for the client and then reports whether the record came out qualified.
    /// </summary>
    private async Task<bool> IsQualifiedAfterCheckAlarmAsync()
    {
        await SendJsonAsync(HttpMethod.Post, $"{Url}/check-alarm?clientId={ClientId}");
        return (await GetJsonAsync($"{Url}/{RecordId}")).GetProperty("isQualified").GetBoolean();
    }

    [Fact]
    public async Task Records_are_read_listed_updated_closed_and_reset()
    {
        var record = await GetJsonAsync($"{Url}/{RecordId}");
        Assert.Equal("3#-L*1", record.GetProperty("bridgeNo").GetString());
        // The record starts unqualified even though all five details are qualified, so only one of
        // these filters matches it.
        Assert.Equal(1, (await GetJsonAsync($"{Url}?ClientId={ClientId}&IsQualified=false")).GetProperty("totalCount").GetInt32());
        Assert.Equal(0, (await GetJsonAsync($"{Url}?IsQualified=true")).GetProperty("totalCount").GetInt32());
        Assert.Equal(0, (await GetJsonAsync($"{Url}?ClientId={Guid.NewGuid()}")).GetProperty("totalCount").GetInt32());

        // The update merges extra properties. SGBD is set, and YZLC, which the update leaves out,
        // keeps the value the gateway wrote.
        var updated = await SendJsonAsync(HttpMethod.Post, $"{Url}/update?id={RecordId}",
            new { bridgeNo = "4#", steelStrandCount = 7, extraProperties = new Dictionary<string, string> { ["SGBD"] = "B2" } });
        Assert.Equal(7, updated.GetProperty("steelStrandCount").GetInt32());
        var extraProperties = (await GetJsonAsync($"{Url}/{RecordId}")).GetProperty("extraProperties");
        Assert.Equal("B2", extraProperties.GetProperty("SGBD").GetString());
        Assert.Equal("K12+345", extraProperties.GetProperty("YZLC").GetString());

        await SendJsonAsync(HttpMethod.Post,
            $"{Url}/close?id={RecordId}&isClosed=true&closerName=Li&closeTime=2026-12-01T08:00:00&reason=r&treatmentMethod=t&result=ok");
        var closed = await GetJsonAsync($"{Url}/{RecordId}");
        Assert.True(closed.GetProperty("isClosed").GetBoolean());
        Assert.Equal("Li", closed.GetProperty("closerName").GetString());

        // Reset clears the close fields and returns the record, now qualified.
        var reset = await SendJsonAsync(HttpMethod.Post, $"{Url}/reset-data?id={RecordId}");
        Assert.False(reset.GetProperty("isClosed").GetBoolean());
        Assert.Equal(JsonValueKind.Null, reset.GetProperty("closeTime").ValueKind);
        Assert.True(reset.GetProperty("isQualified").GetBoolean());

        Assert.False((await Http.GetAsync($"{Url}/{Guid.NewGuid()}")).IsSuccessStatusCode);
        // An unknown id makes both the read and the reset fail.
        Assert.False((await Http.PostAsync($"{Url}/reset-data?id={Guid.NewGuid()}", null)).IsSuccessStatusCode);
    }

    [Fact]
    public async Task Statistics_count_records_alarms_and_months()
    {
        var count = await GetJsonAsync($"{Url}/count");
        Assert.Equal(1, count.GetProperty("totalCount").GetInt32());
        Assert.Equal(1, count.GetProperty("unqualifiedCount").GetInt32());
        Assert.Equal(1, count.GetProperty("alarmCount").GetInt32());
        // Once the record is closed, it no longer counts as an alarm.
        await SendJsonAsync(HttpMethod.Post, $"{Url}/close?id={RecordId}&isClosed=true&closeTime=2026-12-01T08:00:00");
        Assert.Equal(0, (await GetJsonAsync($"{Url}/count")).GetProperty("alarmCount").GetInt32());

        // The report covers twelve calendar months ending with the current one. For example, if
        // today falls in May, the first bucket starts on 1 June of the previous year and the last
        // ends on 1 June of this year.
        var month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        var reports = await GetJsonAsync($"{Url}/report-list");
        Assert.Equal(12, reports.GetArrayLength());
        Assert.Equal(month.AddMonths(-11), reports[0].GetProperty("startTime").GetDateTime());
        Assert.Equal(month.AddMonths(1), reports[11].GetProperty("endTime").GetDateTime());
        // The gateway record falls in the current month, while the month before stays empty.
        Assert.Equal(1, reports[11].GetProperty("unqualifiedCount").GetInt32());
        Assert.Equal(0, reports[10].GetProperty("totalCount").GetInt32());
    }

    [Fact]
    public async Task Count_report_takes_the_start_and_leaves_out_the_end()
    {
        // The time is set exactly on 1 March, so the March window counts it and the February
        // window, which ends on 1 March, does not.
        Sql("UPDATE StretchRecords SET RecordTime = '2026-03-01 00:00:00'");
        Assert.Equal(1, (await GetJsonAsync($"{Url}/count-report?startTime=2026-03-01&endTime=2026-04-01")).GetProperty("totalCount").GetInt32());
        Assert.Equal(0, (await GetJsonAsync($"{Url}/count-report?startTime=2026-02-01&endTime=2026-03-01")).GetProperty("totalCount").GetInt32());
    }

    [Fact]
    public async Task A_record_is_qualified_when_it_has_details_and_all_are_qualified()
    {
        // The checks move through four states: all qualified, one unqualified detail, that detail
        // removed, and no details at all, which counts as not qualified.
        Assert.True(await IsQualifiedAfterCheckAlarmAsync());
        Sql("UPDATE StretchDetails SET IsQualified = 0 WHERE Hole = '3'");
        Assert.False(await IsQualifiedAfterCheckAlarmAsync());
        Sql("DELETE FROM StretchDetails WHERE Hole = '3'");
        Assert.True(await IsQualifiedAfterCheckAlarmAsync());
        Sql("DELETE FROM StretchDetails");
        Assert.False(await IsQualifiedAfterCheckAlarmAsync());
    }

    [Fact]
    public async Task Retransmission_replaces_the_details_by_copies_of_the_temporary_details()
    {
        // A qualified temporary detail with a pressure value, so the copied detail can be told
        // apart from the five gateway details.
        await SendJsonAsync(HttpMethod.Post, $"{Records}/temporary-detail",
            new { recordId = RecordId, holeLocation = "T1", recordTime = "2026-12-01T08:00:00", isQualified = true, a110Pressure = 4.2 });
        await SendJsonAsync(HttpMethod.Post, $"{Url}/retransmission?id={RecordId}");

        var details = await GetJsonAsync($"{Records}/detail/all?recordId={RecordId}");
        Assert.Equal(1, details.GetArrayLength());
        Assert.Equal(4.2, details[0].GetProperty("a110Pressure").GetDouble());
        Assert.True((await GetJsonAsync($"{Url}/{RecordId}")).GetProperty("isQualified").GetBoolean());
        // The temporary detail is copied, not moved, so it is still listed.
        Assert.Equal(1, (await GetJsonAsync($"{Records}/temporary-detail?RecordId={RecordId}")).GetProperty("totalCount").GetInt32());
        Assert.False((await Http.PostAsync($"{Url}/retransmission?id={Guid.NewGuid()}", null)).IsSuccessStatusCode);
    }
}
