using System;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Clients.Dtos;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Clients;

/// <summary>
/// 应变终端服务
/// </summary>
public interface IStretchClientAppService
{
    /// <summary>
    /// 按ID获取
    /// </summary>
    Task<StretchClientDto> GetAsync(Guid id);

    /// <summary>
    /// 分页查询
    /// </summary>
    Task<PagedResultDto<StretchClientDto>> GetListAsync(PagedAndSortedResultRequestDto input);

    /// <summary>
    /// 新增
    /// </summary>
    Task<StretchClientDto> CreateAsync(CreateUpdateStretchClientDto input);

    /// <summary>
    /// 编辑
    /// </summary>
    Task<StretchClientDto> UpdateAsync(Guid id, CreateUpdateStretchClientDto input);

    /// <summary>
    /// 删除
    /// </summary>
    Task DeleteAsync(Guid id);
}
