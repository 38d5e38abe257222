using System;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Clients.Dtos;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Clients;

/// <summary>
/// 应变终端控制器
/// </summary>
[RemoteService(Name = "StretchClient")]
[Route("/api/ics/stretch/clients/client")]
public class StretchClientController : StretchController, IStretchClientAppService
{
    /// <summary>
    /// 应变终端服务
    /// </summary>
    private readonly IStretchClientAppService _service;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="service">应变终端服务</param>
    public StretchClientController(IStretchClientAppService service)
    {
        // Every action forwards directly to this service; the controller adds only routes and HTTP
        // methods.
        _service = service;
    }

    /// <summary>
    /// 按ID获取
    /// </summary>
    /// <param name="id">主键ID</param>
    /// <returns>应变终端信息数据传输对象</returns>
    [HttpGet]
    [Route("{id}")]
    public virtual Task<StretchClientDto> GetAsync(Guid id)
    {
        return _service.GetAsync(id);
    }

    /// <summary>
    /// 分页查询
    /// </summary>
    /// <param name="input">查询参数</param>
    /// <returns>分页后的应变终端信息数据传输对象集合</returns>
    [HttpGet]
    [Route("")]
    public virtual Task<PagedResultDto<StretchClientDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        // The input has no FromQuery attribute, so its binding source is left to the framework
        // conventions.
        return _service.GetListAsync(input);
    }

    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="input">参数</param>
    /// <returns>应变终端信息数据传输对象</returns>
    [HttpPost]
    [Route("")]
    public virtual Task<StretchClientDto> CreateAsync(CreateUpdateStretchClientDto input)
    {
        // Create and update take the same input type, so a field added for one is also accepted by
        // the other.
        return _service.CreateAsync(input);
    }

    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="id">主键ID</param>
    /// <param name="input">参数</param>
    /// <returns>应变终端信息数据传输对象</returns>
    [HttpPut]
    [Route("{id}")]
    public virtual Task<StretchClientDto> UpdateAsync(Guid id, CreateUpdateStretchClientDto input)
    {
        return _service.UpdateAsync(id, input);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="id">主键ID</param>
    [HttpDelete]
    [Route("{id}")]
    public virtual Task DeleteAsync(Guid id)
    {
        // Delete returns no content; whether a missing id fails is decided by the service.
        return _service.DeleteAsync(id);
    }
}
