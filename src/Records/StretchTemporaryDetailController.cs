/*
 * Exposes create, update, delete, get-by-id and paged list for temporary strain details over HTTP.
 * Each action forwards its arguments unchanged to the injected IStretchTemporaryDetailAppService
 * and returns that task. It shares the Stretch remote service name with the record controller, and
 * actions on the same path are told apart only by HTTP verb.
 */
using System;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 临时应变明细控制器
/// </summary>
[RemoteService(Name = "Stretch")]
[Route("/api/ics/stretch/records/temporary-detail")]
public class StretchTemporaryDetailController : StretchController, IStretchTemporaryDetailAppService
{
    /// <summary>
    /// 临时应变明细服务
    /// </summary>
    private readonly IStretchTemporaryDetailAppService _service;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="service">临时应变明细服务</param>
    public StretchTemporaryDetailController(IStretchTemporaryDetailAppService service)
    {
        _service = service;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="input">临时应变明细创建输入内容</param>
    /// <returns>临时应变明细数据传输对象</returns>
    [HttpPost]
    [Route("")]
    public virtual Task<StretchTemporaryDetailDto> CreateAsync(CreateStretchTemporaryDetailDto input)
    {
        return _service.CreateAsync(input);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="id">临时应变明细ID</param>
    /// <param name="input">临时应变明细更新输入内容</param>
    /// <returns>临时应变明细数据传输对象</returns>
    [HttpPut]
    [Route("{id}")]
    public virtual Task<StretchTemporaryDetailDto> UpdateAsync(Guid id, UpdateStretchTemporaryDetailDto input)
    {
        // On PUT {id}, the id from the path and the input from the body go to the service as
        // separate arguments.
        return _service.UpdateAsync(id, input);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="id">临时应变明细ID</param>
    [HttpDelete]
    [Route("{id}")]
    public virtual Task DeleteAsync(Guid id)
    {
        return _service.DeleteAsync(id);
    }

    #region 弃用接口，未来都将被删除

    /// <summary>
    /// 按Id获取
    /// </summary>
    /// <param name="id">Id</param>
    /// <returns>应变明细</returns>
    [HttpGet]
    [Route("{id}")]
    public virtual Task<StretchTemporaryDetailDto> GetAsync(Guid id)
    {
        return _service.GetAsync(id);
    }

    /// <summary>
    /// 获取分页列表
    /// </summary>
    /// <param name="input">输入</param>
    /// <returns>应变记录列表</returns>
    [HttpGet]
    [Route("")]
    public virtual Task<PagedResultDto<StretchTemporaryDetailDto>> GetListAsync(StretchTemporaryDetailGetListInput input)
    {
        // This is a GET on the empty route, kept apart from the create POST on that same path by
        // verb alone. Input carries no explicit source attribute, so ASP.NET Core's default
        // binding rules decide where it is read from.
        return _service.GetListAsync(input);
    }

    #endregion
}
