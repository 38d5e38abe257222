using System;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 临时应变明细服务
/// </summary>
public interface IStretchTemporaryDetailAppService
{
    /// <summary>
    /// 创建
    /// </summary>
    Task<StretchTemporaryDetailDto> CreateAsync(CreateStretchTemporaryDetailDto input);

    /// <summary>
    /// 更新
    /// </summary>
    Task<StretchTemporaryDetailDto> UpdateAsync(Guid id, UpdateStretchTemporaryDetailDto input);

    /// <summary>
    /// 删除
    /// </summary>
    Task DeleteAsync(Guid id);

    /// <summary>
    /// 按Id获取
    /// </summary>
    Task<StretchTemporaryDetailDto> GetAsync(Guid id);

    /// <summary>
    /// 获取分页列表
    /// </summary>
    Task<PagedResultDto<StretchTemporaryDetailDto>> GetListAsync(StretchTemporaryDetailGetListInput input);
}
