/*
 * Reads, lists, counts and updates stretch records in StretchDbContext, and recomputes each
 * record's IsQualified from its details. Every write loads the tracked entity, changes it and
 * commits with a single SaveChangesAsync. ResetDataAsync, RetransmissionAsync and CheckAlarmAsync
 * all use the same rule: a record is qualified only if it has at least one detail and every detail
 * is qualified. The seven closing fields are always written together through SetClosing, so they
 * are set or cleared as one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.EntityFrameworkCore;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录服务
/// </summary>
public class StretchRecordAppService : IStretchRecordAppService, ITransientDependency
{
    private readonly StretchDbContext _dbContext;

    public StretchRecordAppService(StretchDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<List<StretchRecordReportDto>> GetReportListAsync()
    {
        var month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        var reports = new List<StretchRecordReportDto>();
        // i runs from 11 down to 0, which gives twelve windows oldest first. With the current
        // month as M, the first window is M−11 up to M−10 and the last is M up to M+1, so the
        // current, partly elapsed month is included.
        for (var i = 11; i >= 0; i--)
        {
            // The windows are awaited one after another because one DbContext cannot run queries
            // in parallel. Each window ends where the next one starts, and the range is half-open,
            // so no record is counted in two windows.
            reports.Add(await GetCountReportAsync(month.AddMonths(-i), month.AddMonths(1 - i)));
        }
        return reports;
    }

    public async Task<StretchRecordCountDto> GetCountAsync()
    {
        var records = _dbContext.StretchRecords;
        return new StretchRecordCountDto
        {
            TotalCount = await records.CountAsync(),
            QualifiedCount = await records.CountAsync(r => r.IsQualified),
            UnqualifiedCount = await records.CountAsync(r => !r.IsQualified),
            AlarmCount = await records.CountAsync(r => !r.IsQualified && !r.IsClosed)
        };
    }

    public async Task<StretchRecordReportDto> GetCountReportAsync(DateTime startTime, DateTime endTime)
    {
        // The start is inclusive and the end exclusive. This filtered query is run three separate
        // times as COUNTs.
        var records = _dbContext.StretchRecords.Where(r => r.RecordTime >= startTime && r.RecordTime < endTime);
        return new StretchRecordReportDto
        {
            StartTime = startTime,
            EndTime = endTime,
            TotalCount = await records.CountAsync(),
            QualifiedCount = await records.CountAsync(r => r.IsQualified),
            UnqualifiedCount = await records.CountAsync(r => !r.IsQualified)
        };
    }

    public async Task<StretchRecordDto> CloseAsync(Guid id, bool isClosed, Guid? closerId, string closerName, DateTime closeTime, string reason, string treatmentMethod, string result)
    {
        var record = await _dbContext.GetAsync<StretchRecord>(id);
        SetClosing(record, isClosed, closerId, closerName, closeTime, reason, treatmentMethod, result);
        await _dbContext.SaveChangesAsync();
        return record.ToDto();
    }

    public async Task<StretchRecordDto> GetAsync(Guid id)
    {
        return (await _dbContext.GetAsync<StretchRecord>(id)).ToDto();
    }

    public async Task<PagedResultDto<StretchRecordDto>> GetListAsync(StretchRecordPagedAndSortedResultRequestDto input)
    {
        var query = _dbContext.StretchRecords
            .WhereIf(input.ClientId.HasValue, r => r.ClientId == input.ClientId)
            .WhereIf(input.IsQualified.HasValue, r => r.IsQualified == input.IsQualified);
        // Sorting is a System.Linq.Dynamic.Core string. When it is blank the newest records come
        // first.
        var records = await query
            .OrderBy(input.Sorting.IsNullOrWhiteSpace() ? "RecordTime desc" : input.Sorting)
            .PageBy(input.SkipCount, input.MaxResultCount)
            .ToListAsync();
        // The total is counted on the filtered query before paging, so it is the number of
        // matching records, not the size of the page.
        return new PagedResultDto<StretchRecordDto>(await query.CountAsync(), records.Select(r => r.ToDto()).ToList());
    }

    public async Task<StretchRecordDto> ResetDataAsync(Guid id)
    {
        var record = await _dbContext.GetAsync<StretchRecord>(id);
        record.IsQualified = IsQualified(await _dbContext.StretchDetails.Where(d => d.RecordId == id).ToListAsync());
        SetClosing(record, false, null, null, null, null, null, null);
        await _dbContext.SaveChangesAsync();
        return record.ToDto();
    }

    public async Task<StretchRecordDto> UpdateAsync(Guid id, UpdateStretchRecordDto input)
    {
        var record = await _dbContext.GetAsync<StretchRecord>(id);
        // MapTo skips ExtraProperties, so this loop merges them key by key. Keys in the input are
        // added or overwritten, and keys missing from the input stay on the record.
        input.MapTo(record);
        foreach (var property in input.ExtraProperties)
        {
            record.ExtraProperties[property.Key] = property.Value;
        }
        await _dbContext.SaveChangesAsync();
        return record.ToDto();
    }

    public async Task RetransmissionAsync(Guid id)
    {
        var record = await _dbContext.GetAsync<StretchRecord>(id);
        // The removal is only marked here. It is committed together with the additions below by
        // the one SaveChangesAsync.
        _dbContext.StretchDetails.RemoveRange(_dbContext.StretchDetails.Where(d => d.RecordId == id));
        // ToDetail leaves out the temporary Id, so each copy gets a new key. The temporary rows
        // stay in place. If there are no temporary rows, the record ends with no details and
        // becomes unqualified.
        var details = await _dbContext.StretchTemporaryDetails.Where(d => d.RecordId == id)
            .Select(d => d.ToDetail()).ToListAsync();
        _dbContext.StretchDetails.AddRange(details);
        record.IsQualified = IsQualified(details);
        await _dbContext.SaveChangesAsync();
    }

    public async Task CheckAlarmAsync(Guid clientId)
    {
        var records = _dbContext.StretchRecords.Where(r => r.ClientId == clientId);
        // records is still a query here, so Any becomes a subquery and all details of the client's
        // records load in one round trip. The records themselves are read afterwards by a second
        // query.
        var details = await _dbContext.StretchDetails.Where(d => records.Any(r => r.Id == d.RecordId)).ToListAsync();
        foreach (var record in await records.ToListAsync())
        {
            record.IsQualified = IsQualified(details.Where(d => d.RecordId == record.Id).ToList());
        }
        await _dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// 记录合格：有明细且明细全部合格
    /// </summary>
    private static bool IsQualified(List<StretchDetail> details)
    {
        // Count > 0 is needed because All returns true for an empty list. Zero details give false,
        // and three details with one unqualified also give false.
        return details.Count > 0 && details.All(d => d.IsQualified);
    }

    /// <summary>
    /// 写入闭合信息
    /// </summary>
    private static void SetClosing(StretchRecord record, bool isClosed, Guid? closerId, string closerName, DateTime? closeTime, string reason, string treatmentMethod, string result)
    {
        record.IsClosed = isClosed;
        record.CloserId = closerId;
        record.CloserName = closerName;
        record.CloseTime = closeTime;
        record.Reason = reason;
        record.TreatmentMethod = treatmentMethod;
        record.Result = result;
    }
}
