/*
 * Exposes strain record details over HTTP under the detail route. Each action passes its arguments
 * unchanged to the injected IStretchDetailAppService and returns that service's task, so all
 * loading, filtering and paging happen there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录明细控制器
/// </summary>
[RemoteService(Name = "StretchRecord")]
[Route("/api/ics/stretch/records/detail")]
public class StretchDetailController : StretchController, IStretchDetailAppService
{
    /// <summary>
    /// 应变记录明细服务
    /// </summary>
    private readonly IStretchDetailAppService _service;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="service">应变记录明细服务</param>
    public StretchDetailController(IStretchDetailAppService service)
    {
        // The controller implements the same interface it wraps, so every action signature must
        // match the service, and each action reaches the service through this field.
        _service = service;
    }

    /// <summary>
    /// 查询所有明细
    /// </summary>
    /// <param name="recordId">记录ID</param>
    /// <returns>应变记录明细数据传输对象列表</returns>
    [HttpGet]
    [Route("all")]
    public virtual Task<List<StretchDetailDto>> GetAllListAsync(Guid recordId)
    {
        // The literal all segment takes routing precedence over the {id} template below, so this
        // GET is not treated as an id lookup, and recordId is read from the query string.
        return _service.GetAllListAsync(recordId);
    }

    #region 弃用接口，未来都将被删除

    /// <summary>
    /// [废弃]
    /// </summary>
    /// <param name="id">应变记录明细ID</param>
    /// <returns>应变记录明细数据传输对象</returns>
    [HttpGet]
    [Route("{id}")]
    public virtual Task<StretchDetailDto> GetAsync(Guid id)
    {
        return _service.GetAsync(id);
    }

    /// <summary>
    /// [废弃]
    /// </summary>
    /// <param name="input">分页请求参数</param>
    /// <returns>分页应变记录明细数据传输对象</returns>
    [HttpGet]
    [Route("")]
    public virtual Task<PagedResultDto<StretchDetailDto>> GetListAsync([FromQuery] PagedAndSortedResultRequestDto input)
    {
        return _service.GetListAsync(input);
    }

    #endregion
}
