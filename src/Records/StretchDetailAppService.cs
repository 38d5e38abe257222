/*
 * Read-only access to record details on StretchDbContext. It returns all details of one record,
 * one detail by id, or a paged list over every detail.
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
/// 应变记录明细服务
/// </summary>
public class StretchDetailAppService : IStretchDetailAppService, ITransientDependency
{
    private readonly StretchDbContext _dbContext;

    public StretchDetailAppService(StretchDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<List<StretchDetailDto>> GetAllListAsync(Guid recordId)
    {
        // Filters by record and sorts by RecordTime. A record with no details gives an empty list,
        // not an error.
        var details = await _dbContext.StretchDetails.Where(d => d.RecordId == recordId)
            .OrderBy(d => d.RecordTime).ToListAsync();
        return details.Select(d => d.ToDto()).ToList();
    }

    public async Task<StretchDetailDto> GetAsync(Guid id)
    {
        // An unknown id throws an AbpException from GetAsync rather than returning null.
        return (await _dbContext.GetAsync<StretchDetail>(id)).ToDto();
    }

    public async Task<PagedResultDto<StretchDetailDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // With no Sorting text the page is ordered by RecordTime. No filter is applied, so the
        // total counted next covers the details of every record.
        var details = await _dbContext.StretchDetails
            .OrderBy(input.Sorting.IsNullOrWhiteSpace() ? nameof(StretchDetail.RecordTime) : input.Sorting)
            .PageBy(input.SkipCount, input.MaxResultCount)
            .ToListAsync();
        return new PagedResultDto<StretchDetailDto>(await _dbContext.StretchDetails.CountAsync(), details.Select(d => d.ToDto()).ToList());
    }
}
