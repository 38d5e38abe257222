/*
 * Create, update, delete and read for temporary stretch details, which RetransmissionAsync later
 * copies into a record's details. Each write maps through StretchMapper and commits with its own
 * SaveChangesAsync. Changes here do not touch a record's stored details or its IsQualified until
 * it is retransmitted.
 */
using System;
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
/// 临时应变明细服务
/// </summary>
public class StretchTemporaryDetailAppService : IStretchTemporaryDetailAppService, ITransientDependency
{
    private readonly StretchDbContext _dbContext;

    public StretchTemporaryDetailAppService(StretchDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<StretchTemporaryDetailDto> CreateAsync(CreateStretchTemporaryDetailDto input)
    {
        var detail = input.ToEntity();
        _dbContext.StretchTemporaryDetails.Add(detail);
        await _dbContext.SaveChangesAsync();
        return detail.ToDto();
    }

    public async Task<StretchTemporaryDetailDto> UpdateAsync(Guid id, UpdateStretchTemporaryDetailDto input)
    {
        var detail = await _dbContext.GetAsync<StretchTemporaryDetail>(id);
        input.MapTo(detail);
        await _dbContext.SaveChangesAsync();
        return detail.ToDto();
    }

    public async Task DeleteAsync(Guid id)
    {
        // The entity is loaded first, so a delete costs a read before the removal.
        _dbContext.StretchTemporaryDetails.Remove(await _dbContext.GetAsync<StretchTemporaryDetail>(id));
        await _dbContext.SaveChangesAsync();
    }

    public async Task<StretchTemporaryDetailDto> GetAsync(Guid id)
    {
        return (await _dbContext.GetAsync<StretchTemporaryDetail>(id)).ToDto();
    }

    public async Task<PagedResultDto<StretchTemporaryDetailDto>> GetListAsync(StretchTemporaryDetailGetListInput input)
    {
        // Without a RecordId, temporary details of all records are listed.
        var query = _dbContext.StretchTemporaryDetails.WhereIf(input.RecordId.HasValue, d => d.RecordId == input.RecordId);
        // When Sorting is blank the list falls back to the bare property name, which Dynamic LINQ
        // sorts in ascending order.
        var details = await query
            .OrderBy(input.Sorting.IsNullOrWhiteSpace() ? nameof(StretchTemporaryDetail.RecordTime) : input.Sorting)
            .PageBy(input.SkipCount, input.MaxResultCount)
            .ToListAsync();
        // The total counts the filtered rows before paging.
        return new PagedResultDto<StretchTemporaryDetailDto>(await query.CountAsync(), details.Select(d => d.ToDto()).ToList());
    }
}
