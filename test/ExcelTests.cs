/*
 * Integration tests for the Excel export endpoints, run against the record RecordId. Each test
 * downloads a workbook over HTTP, opens it with NPOI and checks labels, values and the position of
 * each detail's block. The constructor calls LoadGateway before any request is made. DownloadAsync
 * returns the first sheet and the FileNameStar of Content-Disposition. The package test first
 * posts ids to get a group key and then fetches that group's zip.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Zalvotia.Lantavia.Stretch.Stretch.Export;

public class ExcelTests : StretchTestBase
{
    private const string Url = "/api/export/excel";

    public ExcelTests()
    {
        LoadGateway();
    }

    private async Task<(ISheet Sheet, string FileName)> DownloadAsync(string url)
    {
        var response = await Http.GetAsync(url);
        response.EnsureSuccessStatusCode();
        var book = WorkbookFactory.Create(await response.Content.ReadAsStreamAsync());
        return (book.GetSheetAt(0), response.Content.Headers.ContentDisposition.FileNameStar);
    }

    private static string Text(ISheet sheet, int row, int cell)
    {
        // NPOI's GetRow and GetCell give null for a row or cell that was never written, so a
        // missing cell throws here instead of returning an empty string.
        return sheet.GetRow(row).GetCell(cell).ToString();
    }

    [Fact]
    public async Task Simple_record_holds_the_record_and_a_block_per_detail()
    {
        var (sheet, fileName) = await DownloadAsync($"{Url}/simple/record/{RecordId}");
        Assert.StartsWith("应变记录_3#-L*1_", fileName);
        Assert.Equal("工程部位", Text(sheet, 0, 0));
        Assert.Equal("3#-L*1", Text(sheet, 0, 1));
        Assert.True(DateUtil.IsCellDateFormatted(sheet.GetRow(1).GetCell(1)));
        // Detail blocks are four rows each and start at row 4, so the fifth block, N5, begins at
        // row 4 + 4·4 = 20.
        Assert.Equal("N5", Text(sheet, 4 + 4 * 4, 0));
        Assert.Equal(40.8 * 1.01, sheet.GetRow(4).GetCell(7).NumericCellValue);
    }

    [Fact]
    public async Task Record_holds_the_record_and_a_block_per_detail()
    {
        var (sheet, fileName) = await DownloadAsync($"{Url}/record/{RecordId}");
        // The simple export keeps '#' and '*' in the bridge number, but this file name shows '_'
        // in their place.
        Assert.StartsWith("应变记录_3_-L_1_", fileName);
        Assert.Equal("施工单位", Text(sheet, 0, 0));
        Assert.Equal("第一工程处", Text(sheet, 0, 2));
        // Blocks here are six rows each and start at row 6, so N5 begins at row 6 + 4·6 = 30.
        Assert.Equal("N5", Text(sheet, 6 + 4 * 6, 0));
        Assert.Equal("张拉控制", Text(sheet, 7, 2));
        Assert.Equal(97.65, sheet.GetRow(7).GetCell(3).NumericCellValue, 6);
    }

    [Fact]
    public async Task Record_jgzg_puts_four_details_on_a_page()
    {
        var (sheet, fileName) = await DownloadAsync($"{Url}/record-jgzg/{RecordId}");
        Assert.Equal("3_-L_1.xls", fileName);
        Assert.Equal("A1标段", Text(sheet, 1, 7));
        // Four blocks fit on a page: N4 is at row 10 + 3·6 = 28. N5 opens a second page 37 rows
        // down, and that page repeats the header, so A1标段 appears again at row 38.
        Assert.Equal("N4", Text(sheet, 10 + 3 * 6, 0));
        Assert.Equal("N5", Text(sheet, 37 + 10, 0));
        Assert.Equal("A1标段", Text(sheet, 37 + 1, 7));
        Assert.True(DateUtil.IsCellDateFormatted(sheet.GetRow(37 + 6).GetCell(6)));

        // With every detail removed, the export still succeeds and still fills the header.
        Sql("DELETE FROM StretchDetails");
        var (withoutDetails, _) = await DownloadAsync($"{Url}/record-jgzg/{RecordId}");
        Assert.Equal("A1标段", Text(withoutDetails, 1, 7));
    }

    [Fact]
    public async Task Packages_are_downloaded_once_as_a_zip_of_workbooks()
    {
        // A second record with the same bridge number and no details: its smaller workbook replaces the first.
        const string secondId = "11111111-2222-3333-4444-555555555555";
        // Copies the record row through a temp table to insert a duplicate under a new Id, without
        // naming any columns.
        Sql("CREATE TEMP TABLE Copy AS SELECT * FROM StretchRecords; UPDATE Copy SET Id = '11111111-2222-3333-4444-555555555555'; INSERT INTO StretchRecords SELECT * FROM Copy;");
        // Each POST returns a group key in its body. The record group is given the same id twice.
        var simpleGroup = await (await Http.PostAsync($"{Url}/simple/record/packge?ids={RecordId}&ids={secondId}", null)).Content.ReadAsStringAsync();
        var recordGroup = await (await Http.PostAsync($"{Url}/record/packge?ids={RecordId}&ids={RecordId}", null)).Content.ReadAsStringAsync();

        foreach (var (group, entryName, label) in new[] { (simpleGroup, "3#-L1.xlsx", "工程部位"), (recordGroup, "3_-L_1.xlsx", "施工单位") })
        {
            var response = await Http.GetAsync($"{Url}/record/packge/{group}");
            response.EnsureSuccessStatusCode();
            using var zip = new ZipArchive(new MemoryStream(await response.Content.ReadAsByteArrayAsync()));
            // Each group holds exactly one entry. In the simple group the two records share a
            // bridge number, and in the record group the id is repeated, so each collapses to a
            // single file name.
            Assert.Equal(entryName, zip.Entries.Single().Name);
            var content = new MemoryStream();
            zip.Entries.Single().Open().CopyTo(content);
            // NPOI reads a workbook from its start, so trailing bytes of an older file go unseen there.
            Assert.All(new ZipArchive(content).Entries, entry => entry.Open().Dispose());
            var book = new XSSFWorkbook(new MemoryStream(content.ToArray()));
            Assert.Equal(label, Text(book.GetSheetAt(0), 0, 0));
            // A group can be downloaded only once, so the second request must fail.
            Assert.False((await Http.GetAsync($"{Url}/record/packge/{group}")).IsSuccessStatusCode);
        }
    }
}
