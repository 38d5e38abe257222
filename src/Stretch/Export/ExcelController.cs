/*
 * Exposes HTTP endpoints that fill Excel templates with one tensioning record and its detail rows,
 * and return the workbook bytes or write them to disk. Single-record endpoints load the record and
 * its details through the two app services, pass them to a private builder, and return the bytes
 * as a download. Multi-record exports run in two calls. A POST writes one workbook per record into
 * a fresh folder under temp/export/excel/group and returns the folder's GUID. A GET with that GUID
 * zips every file in the folder, deletes the folder and returns the zip. Builders open a template
 * from a relative path and write into rows and cells that must already exist there.
 */
using Zalvotia.Lantavia.Stretch.Records;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Volo.Abp.Data;

namespace Zalvotia.Lantavia.Stretch.Stretch.Export
{
    /// <summary>
    /// Excel API
    /// </summary>
    [Route("api/export/excel")]
    public class ExcelController : StretchController
    {
        /// <summary>
        /// Both services are used by every export. The record service loads one record by id, and
        /// the detail service loads all detail rows for that same record id.
        /// </summary>
        private readonly IStretchRecordAppService _recordAppService;
        private readonly IStretchDetailAppService _detailAppService;
        /// <summary>
        /// Both services are injected, stored, and never reassigned.
        /// </summary>
        public ExcelController(IStretchRecordAppService recordAppService,
                               IStretchDetailAppService detailAppService)
        {
            _recordAppService = recordAppService;
            _detailAppService = detailAppService;
        }


        #region  Simple


        /// <summary>
        /// 简要记录-根据ID导出Excel文件
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns></returns>
        [HttpGet("simple/record/{id}")]
        public async Task<IActionResult> GetSimpleRecordExcelAsync(Guid id)
        {
            // Details are fetched by the record's id, so a record with no details still exports
            // with an empty list.
            var record = await _recordAppService.GetAsync(id);
            var details = await _detailAppService.GetAllListAsync(id);
            byte[] fileContent = GetSimpleRecordExcelData(record, details);
            // The download name joins a localized prefix, the bridge number exactly as stored, and
            // the server's local time formatted as yyyyMMddHHmmss. Nothing in the bridge number is
            // replaced here.
            return File(fileContent, "application/vnd.ms-excel", $"{L["StretchRecord"]}_{record.BridgeNo}_{DateTime.Now.ToString("yyyyMMddHHmmss")}.xlsx");

        }

        /// <summary>
        /// 简要记录-获取 Excel文件数据
        /// </summary>
        /// <param name="record"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        private byte[] GetSimpleRecordExcelData(StretchRecordDto record, List<StretchDetailDto> details)
        {
            // The template path is relative to the process working directory. It is opened
            // read-only, and all edits stay in the in-memory workbook, so the template on disk is
            // never changed.
            using var fileStream = new FileStream("Stretch/Export/SimpleRecord.xlsx", FileMode.Open, FileAccess.Read);
            IWorkbook book = new XSSFWorkbook(fileStream);
            // Only the first sheet is filled. GetRow and GetCell return null for rows and cells
            // the template lacks, so every row and cell addressed below must already exist in it
            // or the call that follows throws.
            ISheet sheet = book.GetSheetAt(0);
            var row1 = sheet.GetRow(0);
            // Rows 0 to 2 each hold a label in column 0 and the record value in column 1.
            row1.GetCell(0).SetCellValue(L["StretchRecordBridgeNo"]);
            row1.GetCell(1).SetCellValue(record.BridgeNo);
            //日期-合格
            var row2 = sheet.GetRow(1);
            row2.GetCell(0).SetCellValue(L["StretchRecordRecordTime"]);
            // The record time is written as a typed value, so how it displays depends on the
            // template cell's format. The full export writes yyyy-MM-dd text instead.
            row2.GetCell(1).SetCellValue(record.RecordTime);
            var row3 = sheet.GetRow(2);
            row3.GetCell(0).SetCellValue(L["StretchRecordIsQualified"]);
            row3.GetCell(1).SetCellValue(record.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
            //表头
            var header = sheet.GetRow(3);
            // Columns 3 to 6 of the header are not written and keep whatever the template holds
            // there.
            header.GetCell(0).SetCellValue(L["StretchDetailHoleLocation"]);
            header.GetCell(1).SetCellValue(L["StretchDetailSection"]);
            header.GetCell(2).SetCellValue(L["StretchDetailRecordType"]);
            header.GetCell(7).SetCellValue(L["StretchDetailOverValue"]);
            header.GetCell(8).SetCellValue(L["StretchDetailInitValue"]);
            header.GetCell(9).SetCellValue(L["StretchDetailActualElongation"]);
            header.GetCell(10).SetCellValue(L["StretchDetailTheoryElongation"]);
            header.GetCell(11).SetCellValue(L["StretchDetailElongationMargin"]);
            header.GetCell(12).SetCellValue(L["StretchRecordIsQualified"]);
            header.GetCell(13).SetCellValue(L["StretchDetailRecordTime"]);
            // With a null or empty list, the template's sample block in rows 4 to 7 is left
            // exactly as it is in the file.
            if (details != null && details.Count > 0)
            {
                // rowIndex k counts details, and the block for detail k starts at row 4 + 4k. For
                // example, the third detail (k = 2) fills rows 12 to 15.
                int rowIndex = 0;
                foreach (var detail in details)
                {
                    #region 添加行
                    // The first detail writes straight into template rows 4 to 7. Each later
                    // detail first copies those four rows down, and by then they already hold the
                    // first detail's values. Every cell written below is therefore rewritten for
                    // each detail, while unwritten cells keep what rows 4 to 7 contain.
                    if (rowIndex > 0)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            sheet.CopyRow(4 + i, 4 + i + rowIndex * 4);
                        }
                    }
                    #endregion

                    #region A1压力与伸长值
                    //A1压力值
                    int startRow = 4 + rowIndex * 4;
                    var a1p1 = sheet.GetRow(startRow);
                    // Hole location and the per-detail summary columns 9 to 13 appear only on the
                    // block's first row. The other three rows leave those cells as copied.
                    a1p1.GetCell(0).SetCellValue(detail.HoleLocation);
                    a1p1.GetCell(1).SetCellValue("A1");
                    a1p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a1p1.GetCell(3).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(4).SetCellValue(detail.A120Pressure);
                    a1p1.GetCell(5).SetCellValue(detail.A150Pressure);
                    a1p1.GetCell(6).SetCellValue(detail.A1100Pressure);
                    // The over value is A1100Pressure times 1.01, so 40 becomes 40.4. The init
                    // value column repeats A110Pressure.
                    a1p1.GetCell(7).SetCellValue(detail.A1100Pressure * 1.01);
                    a1p1.GetCell(8).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(9).SetCellValue(detail.ActualElongation);
                    a1p1.GetCell(10).SetCellValue(detail.TheoryElongation);
                    a1p1.GetCell(11).SetCellValue(detail.ElongationMargin);
                    a1p1.GetCell(12).SetCellValue(detail.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
                    // The detail time is written as formatted text, not as a date value.
                    a1p1.GetCell(13).SetCellValue(detail.RecordTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    //A1实际伸长值
                    var a1p2 = sheet.GetRow(startRow + 1);
                    a1p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a1p2.GetCell(3).SetCellValue(detail.A110Elongation);
                    a1p2.GetCell(4).SetCellValue(detail.A120Elongation);
                    a1p2.GetCell(5).SetCellValue(detail.A150Elongation);
                    a1p2.GetCell(6).SetCellValue(detail.A1100Elongation);
                    // The over and init columns of an elongation row are set to 0.
                    a1p2.GetCell(7).SetCellValue(0);
                    a1p2.GetCell(8).SetCellValue(0);
                    #endregion

                    #region A2压力与伸长值
                    //A2压力值
                    var a2p1 = sheet.GetRow(startRow + 2);
                    a2p1.GetCell(1).SetCellValue("A2");
                    a2p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a2p1.GetCell(3).SetCellValue(detail.A210Pressure);
                    a2p1.GetCell(4).SetCellValue(detail.A220Pressure);
                    a2p1.GetCell(5).SetCellValue(detail.A250Pressure);
                    a2p1.GetCell(6).SetCellValue(detail.A2100Pressure);
                    // The A2 pressure row mirrors the A1 row: A2100Pressure times 1.01 for the
                    // over value and A210Pressure for the init value.
                    a2p1.GetCell(7).SetCellValue(detail.A2100Pressure * 1.01);
                    a2p1.GetCell(8).SetCellValue(detail.A210Pressure);
                    //A2实际伸长值
                    var a2p2 = sheet.GetRow(startRow + 3);
                    a2p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a2p2.GetCell(3).SetCellValue(detail.A210Elongation);
                    a2p2.GetCell(4).SetCellValue(detail.A220Elongation);
                    a2p2.GetCell(5).SetCellValue(detail.A250Elongation);
                    a2p2.GetCell(6).SetCellValue(detail.A2100Elongation);
                    a2p2.GetCell(7).SetCellValue(0);
                    a2p2.GetCell(8).SetCellValue(0);
                    #endregion

                    // Incremented after both A1 and A2 halves are written, so the next detail
                    // lands four rows further down.
                    rowIndex++;
                }
            }

            using MemoryStream ms = new MemoryStream();
            // The second argument keeps the memory stream open after the workbook is written, so
            // its bytes can still be read below.
            book.Write(ms, true);
            ms.Seek(0, SeekOrigin.Begin);
            byte[] buffer = ms.ToArray();
            ms.Close();
            // The workbook is closed only after the bytes are taken. The returned array does not
            // depend on the workbook afterwards.
            book.Close();
            return buffer;
        }

        /// <summary>
        /// 简要记录-包
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost("simple/record/packge")]
        public async Task<string> BuildSimpleRecordExcelPackgeAsync(Guid[] ids)
        {
            // Writes one simple-format workbook per id into a new group folder and returns the
            // folder's GUID. The client passes that GUID to GetRecordExcelPackge to get the zip.
            Logger.LogInformation($"BuildSimpleRecordExcelPackgeAsync");
            // A fresh GUID per call gives each package its own folder, so concurrent packages do
            // not mix files.
            var groupId = Guid.NewGuid().ToString();
            // This relative path is resolved against the working directory and must match the one
            // built in GetRecordExcelPackge.
            var groupPath = $"temp/export/excel/group/{groupId}";
            if (!Directory.Exists(groupPath))
            {
                Directory.CreateDirectory(groupPath);
                Logger.LogInformation($"BuildSimpleRecordExcelPackgeAsync  {groupPath}");
            }
            // Ids are processed one after another. If loading a record throws, the exception
            // leaves the method, files already written stay in the folder, and no group id is
            // returned.
            foreach (var id in ids)
            {
                var record = await _recordAppService.GetAsync(id);
                Logger.LogInformation($"BuildSimpleRecordExcelPackgeAsync record={record.Id}");
                var details = await _detailAppService.GetAllListAsync(id);
                Logger.LogInformation($"BuildSimpleRecordExcelPackgeAsync details={details.Count}");

                //Excel文件数据
                byte[] fileContent = GetSimpleRecordExcelData(record, details);
                Logger.LogInformation($"GetSimpleRecordExcelData Length={fileContent.Length}");
                // Asterisks are removed here, not replaced, before the general invalid-character
                // pass. Two records with the same bridge number map to the same file name, and the
                // later one replaces the earlier.
                var savePath = $"{groupPath}/{ReplaceInvalidFileNameChars(record.BridgeNo.Replace("*", ""))}.xlsx";
                using FileStream fs = new FileStream(savePath, FileMode.Create);
                // All bytes from GetSimpleRecordExcelData are written. FileMode.Create truncates
                // an existing file of the same name first.
                await fs.WriteAsync(fileContent);
                fs.Close();
            }
            // The GUID is returned in its default hyphenated form, which is the form
            // GetRecordExcelPackge rebuilds from its route parameter.
            return groupId;
        }


        #endregion

        /// <summary>
        /// 记录-根据ID导出Excel文件
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns></returns>
        [HttpGet("record/{id}")]
        public async Task<IActionResult> GetRecordExcelAsync(Guid id)
        {
            var record = await _recordAppService.GetAsync(id);
            var details = await _detailAppService.GetAllListAsync(id);
            // The full-format builder returns bytes in memory. The package flow instead uses
            // BuildRecordExcelDataAsync, which writes to a file.
            byte[] fileContent = GetRecordExcelData(record, details);
            var fileName = record.BridgeNo;
            // Only asterisk and hash are replaced with underscores, so "K3#1*" becomes "K3_1_".
            // Any other character in the bridge number passes into the download name unchanged.
            foreach (var flag in new string[] { "*", "#" })
            {
                fileName = fileName.Replace(flag, "_");
            }
            return File(fileContent, "application/vnd.ms-excel", $"{L["StretchRecord"]}_{fileName}_{DateTime.Now.ToString("yyyyMMddHHmmss")}.xlsx");
        }

        /// <summary>
        /// 记录-获取 Excel文件数据
        /// </summary>
        /// <param name="record"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        private byte[] GetRecordExcelData(StretchRecordDto record, List<StretchDetailDto> details)
        {
            Logger.LogInformation($"GetRecordExcelData");
            // This full-format template has five info rows, each with a label in column 0, a value
            // in column 2, a label in column 7 and a value in column 9.
            using var fileStream = new FileStream("Stretch/Export/Record.xlsx", FileMode.Open, FileAccess.Read);
            IWorkbook book = new XSSFWorkbook(fileStream);
            ISheet sheet = book.GetSheetAt(0);
            var row1 = sheet.GetRow(0);
            row1.GetCell(0).SetCellValue(L["StretchRecordContractingUnit"]);
            row1.GetCell(2).SetCellValue(record.ContractingUnit);
            row1.GetCell(7).SetCellValue(L["StretchRecordSupervisionUnit"]);
            row1.GetCell(9).SetCellValue(record.SupervisionUnit);
            //合同号-工程部位
            var row2 = sheet.GetRow(1);
            row2.GetCell(0).SetCellValue(L["StretchRecordProject"]);
            row2.GetCell(2).SetCellValue(record.Project);
            row2.GetCell(7).SetCellValue(L["StretchRecordBridgeNo"]);
            row2.GetCell(9).SetCellValue(record.BridgeNo);
            //日期-束数
            var row3 = sheet.GetRow(2);
            row3.GetCell(0).SetCellValue(L["StretchRecordRecordTime"]);
            // The record date is written as yyyy-MM-dd text, which drops the time of day.
            row3.GetCell(2).SetCellValue(record.RecordTime.ToString("yyyy-MM-dd"));
            row3.GetCell(7).SetCellValue(L["StretchRecordSteelStrandCount"]);
            row3.GetCell(9).SetCellValue(record.SteelStrandCount);
            //强度-回缩量
            var row4 = sheet.GetRow(3);
            row4.GetCell(0).SetCellValue(L["StretchRecordStrength"]);
            row4.GetCell(2).SetCellValue(record.Strength);
            row4.GetCell(7).SetCellValue(L["StretchRecordRetractionAmount"]);
            row4.GetCell(9).SetCellValue(record.RetractionAmount);
            //审核
            var row5 = sheet.GetRow(4);
            row5.GetCell(0).SetCellValue(L["StretchRecordIsQualified"]);
            row5.GetCell(2).SetCellValue(record.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
            //表头
            var header = sheet.GetRow(5);
            header.GetCell(0).SetCellValue(L["StretchDetailHoleLocation"]);
            header.GetCell(1).SetCellValue(L["StretchDetailSection"]);
            header.GetCell(2).SetCellValue(L["StretchDetailRecordType"]);
            header.GetCell(7).SetCellValue(L["StretchDetailOverValue"]);
            header.GetCell(8).SetCellValue(L["StretchDetailInitValue"]);
            header.GetCell(9).SetCellValue(L["StretchDetailActualElongation"]);
            header.GetCell(10).SetCellValue(L["StretchDetailTheoryElongation"]);
            header.GetCell(11).SetCellValue(L["StretchDetailElongationMargin"]);
            header.GetCell(12).SetCellValue(L["StretchRecordIsQualified"]);
            // Header column 13 covers two values, time and hole. Each detail block stacks their
            // labels and values in that column on different rows.
            header.GetCell(13).SetCellValue(L["StretchDetailRecordTime"] + "/" + L["StretchDetailHole"]);


            // With no details, the template's sample block in rows 6 to 11 keeps its original
            // contents.
            if (details != null && details.Count > 0)
            {
                int rowIndex = 0;
                foreach (var detail in details)
                {
                    // Each detail takes six rows starting at 6 + 6k. For example, detail k = 3
                    // fills rows 24 to 29.
                    int startRow = 6 + rowIndex * 6;
                    #region 添加行
                    if (rowIndex > 0)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            // Rows 6 to 11 are copied after the first detail has filled them, so
                            // copies start with that detail's values. Only the cells written below
                            // are replaced for each later detail.
                            sheet.CopyRow(6 + i, startRow + i);
                        }
                    }
                    #endregion

                    #region A1压力与伸长值
                    //A1压力值
                    var a1p1 = sheet.GetRow(startRow);
                    a1p1.GetCell(0).SetCellValue(detail.HoleLocation);
                    a1p1.GetCell(1).SetCellValue("A1");
                    a1p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a1p1.GetCell(3).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(4).SetCellValue(detail.A120Pressure);
                    a1p1.GetCell(5).SetCellValue(detail.A150Pressure);
                    a1p1.GetCell(6).SetCellValue(detail.A1100Pressure);
                    a1p1.GetCell(7).SetCellValue(detail.A1100Pressure * 1.01);
                    a1p1.GetCell(8).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(9).SetCellValue(detail.ActualElongation);
                    a1p1.GetCell(10).SetCellValue(detail.TheoryElongation);
                    a1p1.GetCell(11).SetCellValue(detail.ElongationMargin);
                    a1p1.GetCell(12).SetCellValue(detail.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
                    // Column 13 holds the time label on the first row and the formatted time on
                    // the tension row below it.
                    a1p1.GetCell(13).SetCellValue(L["StretchDetailRecordTime"]);
                    //张拉控制
                    var a1tension = sheet.GetRow(startRow + 1);
                    a1tension.GetCell(2).SetCellValue(L["StretchDetailTensionControl"]);
                    // Tension-control rows scale TensionControl by 0.1, 0.2, 0.5, 1, 1.01 and 0.1
                    // across columns 3 to 8. A value of 200 gives 20, 40, 100, 200, 202 and 20.
                    a1tension.GetCell(3).SetCellValue(detail.TensionControl * .1);
                    a1tension.GetCell(4).SetCellValue(detail.TensionControl * .2);
                    a1tension.GetCell(5).SetCellValue(detail.TensionControl * .5);
                    a1tension.GetCell(6).SetCellValue(detail.TensionControl);
                    a1tension.GetCell(7).SetCellValue(detail.TensionControl * 1.01);
                    a1tension.GetCell(8).SetCellValue(detail.TensionControl * .1);
                    a1tension.GetCell(13).SetCellValue(detail.RecordTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    //A1实际伸长值
                    var a1p2 = sheet.GetRow(startRow + 2);
                    a1p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a1p2.GetCell(3).SetCellValue(detail.A110Elongation);
                    a1p2.GetCell(4).SetCellValue(detail.A120Elongation);
                    a1p2.GetCell(5).SetCellValue(detail.A150Elongation);
                    a1p2.GetCell(6).SetCellValue(detail.A1100Elongation);
                    a1p2.GetCell(7).SetCellValue(0);
                    a1p2.GetCell(8).SetCellValue(0);
                    #endregion

                    #region A2压力与伸长值
                    //A2压力值
                    var a2p1 = sheet.GetRow(startRow + 3);
                    a2p1.GetCell(1).SetCellValue("A2");
                    a2p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a2p1.GetCell(3).SetCellValue(detail.A210Pressure);
                    a2p1.GetCell(4).SetCellValue(detail.A220Pressure);
                    a2p1.GetCell(5).SetCellValue(detail.A250Pressure);
                    a2p1.GetCell(6).SetCellValue(detail.A2100Pressure);
                    a2p1.GetCell(7).SetCellValue(detail.A2100Pressure * 1.01);
                    a2p1.GetCell(8).SetCellValue(detail.A210Pressure);
                    // Column 13 of the A2 pressure row holds the hole label, and the A2 elongation
                    // row below holds detail.Hole.
                    a2p1.GetCell(13).SetCellValue(L["StretchDetailHole"]);
                    //A2实际伸长值
                    var a2p2 = sheet.GetRow(startRow + 4);
                    a2p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a2p2.GetCell(3).SetCellValue(detail.A210Elongation);
                    a2p2.GetCell(4).SetCellValue(detail.A220Elongation);
                    a2p2.GetCell(5).SetCellValue(detail.A250Elongation);
                    a2p2.GetCell(6).SetCellValue(detail.A2100Elongation);
                    a2p2.GetCell(7).SetCellValue(0);
                    a2p2.GetCell(8).SetCellValue(0);
                    a2p2.GetCell(13).SetCellValue(detail.Hole);

                    //张拉控制
                    var a2tension = sheet.GetRow(startRow + 5);
                    // The A2 tension row repeats the A1 scaling but has no time or hole text in
                    // column 13.
                    a2tension.GetCell(2).SetCellValue(L["StretchDetailTensionControl"]);
                    a2tension.GetCell(3).SetCellValue(detail.TensionControl * .1);
                    a2tension.GetCell(4).SetCellValue(detail.TensionControl * .2);
                    a2tension.GetCell(5).SetCellValue(detail.TensionControl * .5);
                    a2tension.GetCell(6).SetCellValue(detail.TensionControl);
                    a2tension.GetCell(7).SetCellValue(detail.TensionControl * 1.01);
                    a2tension.GetCell(8).SetCellValue(detail.TensionControl * .1);
                    #endregion

                    rowIndex++;
                }
            }
            Logger.LogInformation($"GetRecordExcelData MemoryStream");
            using var ms = new MemoryStream();
            book.Write(ms);
            // GetAllBytes collects the workbook bytes written to the memory stream, and these are
            // returned after the workbook is closed.
            var buffer = ms.GetAllBytes();
            Logger.LogInformation($"GetRecordExcelData book.Close()");

            book.Close();
            return buffer;
        }


        /// <summary>
        /// 记录-导出数据
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="record"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        private async Task BuildRecordExcelDataAsync(string savePath, StretchRecordDto record, List<StretchDetailDto> details)
        {
            // Uses the same template, cell positions and six-row block layout as
            // GetRecordExcelData. It differs in two ways: section labels come from the A1 and A2
            // localized entries rather than literal text, and the workbook is saved to savePath
            // instead of returned.
            Logger.LogInformation($"GetRecordExcelData");
            using var fileStream = new FileStream("Stretch/Export/Record.xlsx", FileMode.Open, FileAccess.Read);
            IWorkbook book = new XSSFWorkbook(fileStream);
            ISheet sheet = book.GetSheetAt(0);
            var row1 = sheet.GetRow(0);
            row1.GetCell(0).SetCellValue(L["StretchRecordContractingUnit"]);
            row1.GetCell(2).SetCellValue(record.ContractingUnit);
            row1.GetCell(7).SetCellValue(L["StretchRecordSupervisionUnit"]);
            row1.GetCell(9).SetCellValue(record.SupervisionUnit);
            //合同号-工程部位
            var row2 = sheet.GetRow(1);
            row2.GetCell(0).SetCellValue(L["StretchRecordProject"]);
            row2.GetCell(2).SetCellValue(record.Project);
            row2.GetCell(7).SetCellValue(L["StretchRecordBridgeNo"]);
            row2.GetCell(9).SetCellValue(record.BridgeNo);
            //日期-束数
            var row3 = sheet.GetRow(2);
            row3.GetCell(0).SetCellValue(L["StretchRecordRecordTime"]);
            row3.GetCell(2).SetCellValue(record.RecordTime.ToString("yyyy-MM-dd"));
            row3.GetCell(7).SetCellValue(L["StretchRecordSteelStrandCount"]);
            row3.GetCell(9).SetCellValue(record.SteelStrandCount);
            //强度-回缩量
            var row4 = sheet.GetRow(3);
            row4.GetCell(0).SetCellValue(L["StretchRecordStrength"]);
            row4.GetCell(2).SetCellValue(record.Strength);
            row4.GetCell(7).SetCellValue(L["StretchRecordRetractionAmount"]);
            row4.GetCell(9).SetCellValue(record.RetractionAmount);
            //审核
            var row5 = sheet.GetRow(4);
            row5.GetCell(0).SetCellValue(L["StretchRecordIsQualified"]);
            row5.GetCell(2).SetCellValue(record.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
            //表头
            var header = sheet.GetRow(5);
            header.GetCell(0).SetCellValue(L["StretchDetailHoleLocation"]);
            header.GetCell(1).SetCellValue(L["StretchDetailSection"]);
            header.GetCell(2).SetCellValue(L["StretchDetailRecordType"]);
            header.GetCell(7).SetCellValue(L["StretchDetailOverValue"]);
            header.GetCell(8).SetCellValue(L["StretchDetailInitValue"]);
            header.GetCell(9).SetCellValue(L["StretchDetailActualElongation"]);
            header.GetCell(10).SetCellValue(L["StretchDetailTheoryElongation"]);
            header.GetCell(11).SetCellValue(L["StretchDetailElongationMargin"]);
            header.GetCell(12).SetCellValue(L["StretchRecordIsQualified"]);
            header.GetCell(13).SetCellValue(L["StretchDetailRecordTime"] + "/" + L["StretchDetailHole"]);


            if (details != null && details.Count > 0)
            {
                int rowIndex = 0;
                foreach (var detail in details)
                {
                    // Block k again starts at 6 + 6k, and rows 6 to 11 are copied for every detail
                    // after the first.
                    int startRow = 6 + rowIndex * 6;
                    #region 添加行
                    if (rowIndex > 0)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            sheet.CopyRow(6 + i, startRow + i);
                        }
                    }
                    #endregion

                    #region A1压力与伸长值
                    //A1压力值
                    var a1p1 = sheet.GetRow(startRow);
                    a1p1.GetCell(0).SetCellValue(detail.HoleLocation);
                    // The section label here is localized text, whereas GetRecordExcelData writes
                    // the literal "A1".
                    a1p1.GetCell(1).SetCellValue(L["StretchDetailA1"]);
                    a1p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a1p1.GetCell(3).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(4).SetCellValue(detail.A120Pressure);
                    a1p1.GetCell(5).SetCellValue(detail.A150Pressure);
                    a1p1.GetCell(6).SetCellValue(detail.A1100Pressure);
                    a1p1.GetCell(7).SetCellValue(detail.A1100Pressure * 1.01);
                    a1p1.GetCell(8).SetCellValue(detail.A110Pressure);
                    a1p1.GetCell(9).SetCellValue(detail.ActualElongation);
                    a1p1.GetCell(10).SetCellValue(detail.TheoryElongation);
                    a1p1.GetCell(11).SetCellValue(detail.ElongationMargin);
                    a1p1.GetCell(12).SetCellValue(detail.IsQualified ? L["IsQualified_True"] : L["IsQualified_False"]);
                    a1p1.GetCell(13).SetCellValue(L["StretchDetailRecordTime"]);
                    //张拉控制
                    var a1tension = sheet.GetRow(startRow + 1);
                    a1tension.GetCell(2).SetCellValue(L["StretchDetailTensionControl"]);
                    a1tension.GetCell(3).SetCellValue(detail.TensionControl * .1);
                    a1tension.GetCell(4).SetCellValue(detail.TensionControl * .2);
                    a1tension.GetCell(5).SetCellValue(detail.TensionControl * .5);
                    a1tension.GetCell(6).SetCellValue(detail.TensionControl);
                    a1tension.GetCell(7).SetCellValue(detail.TensionControl * 1.01);
                    a1tension.GetCell(8).SetCellValue(detail.TensionControl * .1);
                    a1tension.GetCell(13).SetCellValue(detail.RecordTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    //A1实际伸长值
                    var a1p2 = sheet.GetRow(startRow + 2);
                    a1p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a1p2.GetCell(3).SetCellValue(detail.A110Elongation);
                    a1p2.GetCell(4).SetCellValue(detail.A120Elongation);
                    a1p2.GetCell(5).SetCellValue(detail.A150Elongation);
                    a1p2.GetCell(6).SetCellValue(detail.A1100Elongation);
                    a1p2.GetCell(7).SetCellValue(0);
                    a1p2.GetCell(8).SetCellValue(0);
                    #endregion

                    #region A2压力与伸长值
                    //A2压力值
                    var a2p1 = sheet.GetRow(startRow + 3);
                    // The A2 section label is localized in the same way as A1 above.
                    a2p1.GetCell(1).SetCellValue(L["StretchDetailA2"]);
                    a2p1.GetCell(2).SetCellValue(L["StretchDetailRecordTypePressure"]);
                    a2p1.GetCell(3).SetCellValue(detail.A210Pressure);
                    a2p1.GetCell(4).SetCellValue(detail.A220Pressure);
                    a2p1.GetCell(5).SetCellValue(detail.A250Pressure);
                    a2p1.GetCell(6).SetCellValue(detail.A2100Pressure);
                    a2p1.GetCell(7).SetCellValue(detail.A2100Pressure * 1.01);
                    a2p1.GetCell(8).SetCellValue(detail.A210Pressure);
                    a2p1.GetCell(13).SetCellValue(L["StretchDetailHole"]);
                    //A2实际伸长值
                    var a2p2 = sheet.GetRow(startRow + 4);
                    a2p2.GetCell(2).SetCellValue(L["StretchDetailRecordTypeElongation"]);
                    a2p2.GetCell(3).SetCellValue(detail.A210Elongation);
                    a2p2.GetCell(4).SetCellValue(detail.A220Elongation);
                    a2p2.GetCell(5).SetCellValue(detail.A250Elongation);
                    a2p2.GetCell(6).SetCellValue(detail.A2100Elongation);
                    a2p2.GetCell(7).SetCellValue(0);
                    a2p2.GetCell(8).SetCellValue(0);
                    a2p2.GetCell(13).SetCellValue(detail.Hole);

                    //张拉控制
                    var a2tension = sheet.GetRow(startRow + 5);
                    a2tension.GetCell(2).SetCellValue(L["StretchDetailTensionControl"]);
                    a2tension.GetCell(3).SetCellValue(detail.TensionControl * .1);
                    a2tension.GetCell(4).SetCellValue(detail.TensionControl * .2);
                    a2tension.GetCell(5).SetCellValue(detail.TensionControl * .5);
                    a2tension.GetCell(6).SetCellValue(detail.TensionControl);
                    a2tension.GetCell(7).SetCellValue(detail.TensionControl * 1.01);
                    a2tension.GetCell(8).SetCellValue(detail.TensionControl * .1);
                    #endregion

                    rowIndex++;
                }
            }
            Logger.LogInformation($"GetRecordExcelData MemoryStream");

            // FileMode.Create replaces any earlier file at the same path, which is how two records
            // that map to one file name end with only the later one kept.
            using var fs = new FileStream(savePath, FileMode.Create);
            // The whole workbook is written to the file before the file stream and the workbook
            // are closed.
            book.Write(fs);
            fs.Close();
            book.Close();
        }

        /// <summary>
        /// 记录-导出多个记录
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost("record/packge")]
        public async Task<string> BuildRecordExcelPackgeAsync(Guid[] ids)
        {
            // Like the simple package, but each file uses the full format and is written by
            // BuildRecordExcelDataAsync.
            Logger.LogInformation($"BuildRecordExcelPackgeAsync");
            var groupId = Guid.NewGuid().ToString();
            var groupPath = $"temp/export/excel/group/{groupId}";
            if (!Directory.Exists(groupPath))
            {
                Directory.CreateDirectory(groupPath);
            }
            foreach (var id in ids)
            {
                var record = await _recordAppService.GetAsync(id);
                Logger.LogInformation($"BuildRecordExcelPackgeAsync record={record.Id}");
                var details = await _detailAppService.GetAllListAsync(id);
                Logger.LogInformation($"BuildRecordExcelPackgeAsync details={details.Count}");
                var fileName = record.BridgeNo;
                // Hash and asterisk become underscores before the general pass, so "K#1", "K*1"
                // and "K_1" all produce K_1.xlsx, and the last of them written is the one kept.
                foreach (var flag in new string[] { "#", "*" })
                {
                    fileName = fileName.Replace(flag, "_");
                }
                // This pass also turns path separators into underscores, keeping each file inside
                // the group folder's level.
                fileName = ReplaceInvalidFileNameChars(fileName);
                var savePath = $"{groupPath}/{fileName}.xlsx";
                // Each workbook is fully written and closed before the next id is loaded.
                await BuildRecordExcelDataAsync(savePath, record, details);
            }
            return groupId;
        }

        /// <summary>
        /// 导出记录集合压缩包
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet("record/packge/{id}")]
        public IActionResult GetRecordExcelPackge(Guid id)
        {
            // A Guid formats to the same default hyphenated string that the package endpoints
            // return, so the route value leads back to the folder they created.
            var groupPath = $"temp/export/excel/group/{id}";
            //获取所有Excel文件
            string[] fileNames = System.IO.Directory.GetFiles(groupPath);
            byte[] file = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(ms))
                {
                    int totalLength = 0;
                    foreach (var fileName in fileNames)
                    {
                        // Entries are named by bare file name, so the zip is flat and entry names
                        // follow the bridge-number file names.
                        ZipEntry zipEntry = new ZipEntry(new FileInfo(fileName).Name);
                        zipEntry.DateTime = DateTime.Now;
                        // Marks the entry name as Unicode so names with non-ASCII bridge numbers
                        // are kept in the archive.
                        zipEntry.IsUnicodeText = true;
                        zipStream.PutNextEntry(zipEntry);
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            // Each file is read whole into memory and written as the entry's data.
                            var fileContent = fs.GetAllBytes();
                            zipStream.Write(fileContent);
                            totalLength += fileContent.Length;
                        }
                        zipStream.CloseEntry();
                        // Each source file is deleted as soon as its entry is written. If a later
                        // file fails, the earlier ones are already gone from the folder.
                        System.IO.File.Delete(fileName);

                    }
                    // Turning off stream ownership stops Finish and Close from closing the memory
                    // stream, so its contents can still be read here.
                    zipStream.IsStreamOwner = false;
                    zipStream.Finish();
                    zipStream.Close();
                    ms.Position = 0;
                    // The finished archive is copied out of the memory stream before it is
                    // disposed.
                    file = ms.ToArray();
                }
            };
            // Recursive delete removes the folder, so each package can be downloaded only once.
            Directory.Delete(groupPath, true);
            return File(file, "application/zip", $"{L["StretchRecord"]}_{DateTime.Now.ToString("yyyyMMddHHmmss")}.zip");
        }

        /// <summary>
        /// 记录-根据ID导出Excel文件(JGZG)
        /// </summary>
        /// <param name="id">记录ID</param>
        /// <returns></returns>
        [HttpGet("record-jgzg/{id}")]
        public async Task<IActionResult> GetRecordJGZGExcelAsync(Guid id)
        {
            var record = await _recordAppService.GetAsync(id);
            var details = await _detailAppService.GetAllListAsync(id);
            // This format uses an .xls template paged in 37-row pages of four details each.
            byte[] fileContent = GetRecordJGZGExcelData(record, details);
            var fileName = record.BridgeNo;
            foreach (var flag in new string[] { "*", "#" })
            {
                fileName = fileName.Replace(flag, "_");
            }
            // The download name is only the cleaned bridge number with .xls, with no prefix or
            // timestamp, unlike the other single-record exports.
            return File(fileContent, "application/vnd.ms-excel", $"{ fileName }.xls");
        }

        /// <summary>
        /// 记录-获取 Excel文件数据(JGZG)
        /// </summary>
        /// <param name="record"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        private byte[] GetRecordJGZGExcelData(StretchRecordDto record, List<StretchDetailDto> details)
        {
            Logger.LogInformation($"GetRecordJGZGExcelData");
            using var fileStream = new FileStream("Stretch/Export/RecordJGZG.xls", FileMode.Open, FileAccess.Read);
            // WorkbookFactory chooses the workbook type from the stream content, so the .xls
            // template loads as an HSSF workbook.
            IWorkbook book = WorkbookFactory.Create(fileStream);
            ISheet sheet = book.GetSheetAt(0);
            // Four details share each page, and each page is 37 rows tall.
            int perCount = 4;
            // With no details there is still one page, and its equipment rows keep the template
            // content.
            var count = (details.Count - 1) / perCount + 1;
            // Pages are never created here. Writes to rows missing from the template are dropped
            // by SetCellValue, so the template must already contain as many 37-row pages as are
            // needed.
            for (int index = 0; index < count; index++)
            {
                // Page k starts at row 37k, so page 2 starts at row 74.
                var pageRowIndex = index * 37;
                //部位
                SetCellValue(sheet, pageRowIndex + 1, 1, record.ContractingUnit);
                // Values read through GetPropertyValue come from the record's extra properties,
                // not from typed fields.
                SetCellValue(sheet, pageRowIndex + 1, 7, GetPropertyValue(record, "SGBD"));
                SetCellValue(sheet, pageRowIndex + 2, 1, record.SupervisionUnit);
                SetCellValue(sheet, pageRowIndex + 2, 7, GetPropertyValue(record, "BH"));
                SetCellValue(sheet, pageRowIndex + 3, 1, record.Project);
                SetCellValue(sheet, pageRowIndex + 3, 7, GetPropertyValue(record, "YZLC"));
                SetCellValue(sheet, pageRowIndex + 4, 1, record.BridgeNo);
                SetCellValue(sheet, pageRowIndex + 4, 7, record.RecordTime.ToString("yyyy-MM-dd HH:mm:ss"));
                SetCellValue(sheet, pageRowIndex + 4, 14, GetPropertyValue(record, "YYLJBHSYT"));
                SetCellValue(sheet, pageRowIndex + 5, 1, GetPropertyValue(record, "TSJQD"));
                SetCellValue(sheet, pageRowIndex + 5, 4, record.Strength);
                SetCellValue(sheet, pageRowIndex + 5, 7, GetPropertyValue(record, "TXML"));
                SetCellValue(sheet, pageRowIndex + 5, 11, GetPropertyValue(record, "KZZLL"));

                // Equipment rows on each page come from that page's first detail. Page 1 uses
                // details[4].
                var detail = details.Count > 0 ? details[index * perCount] : new StretchDetailDto();
                // Row 6 holds jack, gauge and calibration set 1 on the left and set 3 on the
                // right, and row 7 holds sets 2 and 4.
                SetCellValue(sheet, pageRowIndex + 6, 2, detail.JackNo1);
                SetCellValue(sheet, pageRowIndex + 6, 4, detail.OilPressureGaugeNo1);
                SetCellValue(sheet, pageRowIndex + 6, 6, detail.CalibrationDate1);
                SetCellValue(sheet, pageRowIndex + 6, 9, detail.JackNo3);
                SetCellValue(sheet, pageRowIndex + 6, 11, detail.OilPressureGaugeNo3);
                SetCellValue(sheet, pageRowIndex + 6, 13, detail.CalibrationDate3);
                SetCellValue(sheet, pageRowIndex + 7, 2, detail.JackNo2);
                SetCellValue(sheet, pageRowIndex + 7, 4, detail.OilPressureGaugeNo2);
                SetCellValue(sheet, pageRowIndex + 7, 6, detail.CalibrationDate2);
                SetCellValue(sheet, pageRowIndex + 7, 9, detail.JackNo4);
                SetCellValue(sheet, pageRowIndex + 7, 11, detail.OilPressureGaugeNo4);
                SetCellValue(sheet, pageRowIndex + 7, 13, detail.CalibrationDate4);

                // These fixed numbers are boxed as int, which SetCellValue does not treat as
                // double, so they land in the cells as text such as "10".
                SetCellValue(sheet, pageRowIndex + 9, 3, 10);
                SetCellValue(sheet, pageRowIndex + 9, 4, 20);
                SetCellValue(sheet, pageRowIndex + 9, 5, 50);
                SetCellValue(sheet, pageRowIndex + 9, 6, 50);
                SetCellValue(sheet, pageRowIndex + 9, 9, 100);
                SetCellValue(sheet, pageRowIndex + 9, 10, 103);

                // Slots past the last detail on the final page are skipped and keep the template's
                // content.
                for (int pos = 0; pos < perCount; pos++)
                {
                    var detailIndex = index * perCount + pos;
                    if(detailIndex < details.Count)
                    {
                        var pageDetail = details[detailIndex];
                        // Detail slot pos sits at page row 10 + 6·pos. For page index 1 and pos 2
                        // that is 37 + 10 + 12 = 59, and the four slots span page rows 10 to 33.
                        var detailRowIndex = pageRowIndex + 10 + pos*6;
                        // Each slot's six rows are pressure, load and elongation for A1, then the
                        // same three for A2.
                        SetCellValue(sheet, detailRowIndex, 0, pageDetail.HoleLocation);
                        SetCellValue(sheet, detailRowIndex, 1, pageDetail.Name1);
                        SetCellValue(sheet, detailRowIndex, 3, pageDetail.A110Pressure);
                        SetCellValue(sheet, detailRowIndex, 4, pageDetail.A120Pressure);
                        SetCellValue(sheet, detailRowIndex, 5, pageDetail.A150Pressure);
                        SetCellValue(sheet, detailRowIndex, 9, pageDetail.A1100Pressure);
                        SetCellValue(sheet, detailRowIndex, 10, pageDetail.A1110Pressure);
                        // TheoryLoad is written on both the A1 and the A2 pressure rows.
                        SetCellValue(sheet, detailRowIndex, 11, pageDetail.TheoryLoad);
                        SetCellValue(sheet, detailRowIndex, 12, pageDetail.A1RetractionAmount);
                        SetCellValue(sheet, detailRowIndex, 13, pageDetail.TheoryElongation);
                        SetCellValue(sheet, detailRowIndex, 14, pageDetail.ActualElongation);
                        SetCellValue(sheet, detailRowIndex, 15, pageDetail.ElongationMargin);

                        SetCellValue(sheet, detailRowIndex + 1, 3, pageDetail.A110Load);
                        SetCellValue(sheet, detailRowIndex + 1, 4, pageDetail.A120Load);
                        SetCellValue(sheet, detailRowIndex + 1, 5, pageDetail.A150Load);
                        SetCellValue(sheet, detailRowIndex + 1, 9, pageDetail.A1100Load);
                        SetCellValue(sheet, detailRowIndex + 1, 10, pageDetail.A1110Load);

                        SetCellValue(sheet, detailRowIndex + 2, 3, pageDetail.A110Elongation);
                        SetCellValue(sheet, detailRowIndex + 2, 4, pageDetail.A120Elongation);
                        SetCellValue(sheet, detailRowIndex + 2, 5, pageDetail.A150Elongation);
                        SetCellValue(sheet, detailRowIndex + 2, 9, pageDetail.A1100Elongation);
                        SetCellValue(sheet, detailRowIndex + 2, 10, pageDetail.A1110Elongation);
                        // Column 12 holds the retraction amount on pressure rows and the actual
                        // elongation on elongation rows.
                        SetCellValue(sheet, detailRowIndex + 2, 12, pageDetail.A1ActualElongation);

                        //A2压力值
                        SetCellValue(sheet, detailRowIndex + 3, 1, pageDetail.Name2);
                        SetCellValue(sheet, detailRowIndex + 3, 3, pageDetail.A210Pressure);
                        SetCellValue(sheet, detailRowIndex + 3, 4, pageDetail.A220Pressure);
                        SetCellValue(sheet, detailRowIndex + 3, 5, pageDetail.A250Pressure);
                        SetCellValue(sheet, detailRowIndex + 3, 9, pageDetail.A2100Pressure);
                        SetCellValue(sheet, detailRowIndex + 3, 10, pageDetail.A2110Pressure);
                        SetCellValue(sheet, detailRowIndex + 3, 11, pageDetail.TheoryLoad);
                        SetCellValue(sheet, detailRowIndex + 3, 12, pageDetail.A2RetractionAmount);
                        SetCellValue(sheet, detailRowIndex + 4, 3, pageDetail.A210Load);
                        SetCellValue(sheet, detailRowIndex + 4, 4, pageDetail.A220Load);
                        SetCellValue(sheet, detailRowIndex + 4, 5, pageDetail.A250Load);
                        SetCellValue(sheet, detailRowIndex + 4, 9, pageDetail.A2100Load);
                        SetCellValue(sheet, detailRowIndex + 4, 10, pageDetail.A2110Load);
                        //A2实际伸长值
                        SetCellValue(sheet, detailRowIndex + 5, 3, pageDetail.A210Elongation);
                        SetCellValue(sheet, detailRowIndex + 5, 4, pageDetail.A220Elongation);
                        SetCellValue(sheet, detailRowIndex + 5, 5, pageDetail.A250Elongation);
                        SetCellValue(sheet, detailRowIndex + 5, 9, pageDetail.A2100Elongation);
                        SetCellValue(sheet, detailRowIndex + 5, 10, pageDetail.A2110Elongation);
                        SetCellValue(sheet, detailRowIndex + 5, 12, pageDetail.A2ActualElongation);
                    }
                }
            }

            using MemoryStream ms = new MemoryStream();
            // The in-memory workbook is written out and its bytes collected before the workbook is
            // closed.
            book.Write(ms);
            var buffer = ms.GetAllBytes();

            book.Close();
            return buffer;
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellIndex"></param>
        /// <param name="value"></param>
        private void SetCellValue(ISheet sheet, int rowIndex, int cellIndex, object value)
        {
            // Writes one value at a row and cell index and tolerates gaps in the template: a
            // missing row skips the write silently, and a missing cell is created.
            var row = sheet.GetRow(rowIndex);  
            if(row == null) { return; }
            var cell = row.GetCell(cellIndex);
            if(cell == null)
            {
                cell = row.CreateCell(cellIndex);
            }
            // Only string, DateTime, bool and double keep their own cell types. Any other value,
            // such as an int or a decimal, is stored as its ToString text, so 10 becomes the text
            // "10".
            if (value is string str)
            {
                cell.SetCellValue(str);
            }else if(value is DateTime time)
            {
                cell.SetCellValue(time);
            }else if(value is bool boolean)
            {
                cell.SetCellValue(boolean);
            }else if(value is double number)
            {
                cell.SetCellValue(number);
            }
            else if (value != null)
            {
                cell.SetCellValue(value.ToString());
            }
        }

        /// <summary>
        /// 替换文件名中的非法字符
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string ReplaceInvalidFileNameChars(string name)
        {
            // The invalid-character set depends on the operating system, and some systems do not
            // include the backslash in it.
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // Both separators are replaced explicitly on every system, so "A\B/C" becomes "A_B_C".
            return name.Replace('/', '_').Replace('\\', '_');
        }

        /// <summary>
        /// 获取扩展属性
        /// </summary>
        /// <param name="record"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetPropertyValue(StretchRecordDto record, string name)
        {
            // A record without the named extra property yields an empty string, which overwrites
            // the template cell with empty text rather than skipping it.
            if(!record.HasProperty(name))
            {
                return "";
            }
            // An existing property is read through the extra-property accessor as a string.
            return record.GetProperty<string>(name)!;
        }
    }
}
