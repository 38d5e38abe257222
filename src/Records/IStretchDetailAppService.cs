using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录明细服务
/// </summary>
public interface IStretchDetailAppService
{
    /// <summary>
    /// 查询记录的所有明细
    /// </summary>
    Task<List<StretchDetailDto>> GetAllListAsync(Guid recordId);

    /// <summary>
    /// 按ID获取
    /// </summary>
    Task<StretchDetailDto> GetAsync(Guid id);

    /// <summary>
    /// 分页查询
    /// </summary>
    Task<PagedResultDto<StretchDetailDto>> GetListAsync(PagedAndSortedResultRequestDto input);
}
