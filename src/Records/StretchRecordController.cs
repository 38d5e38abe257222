using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录控制器
/// </summary>
[RemoteService(Name = "Stretch")]
[Route("/api/ics/stretch/records/record")]
public class StretchRecordController : StretchController, IStretchRecordAppService
{
    /// <summary>
    /// 应变记录服务
    /// </summary>
    private readonly IStretchRecordAppService _service;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="service">应变记录服务</param>
    public StretchRecordController(IStretchRecordAppService service)
    {
        // Every action forwards to this service without extra checks, so validation, authorization
        // rules and error handling live in the service.
        _service = service;
    }

    #region 报表统计

    /// <summary>
    /// 获取报表
    /// </summary>
    /// <returns>记录集合</returns>
    [HttpGet]
    [Route("report-list")]
    public virtual Task<List<StretchRecordReportDto>> GetReportListAsync()
    {
        // This route takes no filter, so any period or scope limit is decided entirely by the
        // service.
        return _service.GetReportListAsync();
    }

    /// <summary>
    /// 获取记录统计
    /// </summary>
    /// <returns>记录统计</returns>
    [HttpGet]
    [Route("count")]
    public virtual Task<StretchRecordCountDto> GetCountAsync()
    {
        // The literal routes "count", "report-list" and "count-report" outrank "{id}" in routing,
        // so they are never taken as a record id.
        return _service.GetCountAsync();
    }

    /// <summary>
    /// 获取统计报表
    /// </summary>
    /// <param name="startTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <returns>统计报表</returns>
    [HttpGet]
    [Route("count-report")]
    public virtual Task<StretchRecordReportDto> GetCountReportAsync(DateTime startTime, DateTime endTime)
    {
        // Both times bind from the query string as plain DateTime values; the service receives
        // them exactly as parsed, with no ordering check between start and end here.
        return _service.GetCountReportAsync(startTime, endTime);
    }

    #endregion

    #region 弃用接口，未来都将被删除

    /// <summary>
    /// 闭合报警记录
    /// </summary>
    /// <param name="id">报警记录Id</param>
    /// <param name="isClosed">闭合标识</param>
    /// <param name="closerId">闭合人Id</param>
    /// <param name="closerName">闭合人名称</param>
    /// <param name="closeTime">闭合时间</param>
    /// <param name="reason">原因</param>
    /// <param name="treatmentMethod">处理过程</param>
    /// <param name="result">处理结果</param>
    /// <returns>报警记录</returns>
    [HttpPost]
    [Route("close")]
    public virtual Task<StretchRecordDto> CloseAsync(Guid id, bool isClosed, Guid? closerId, string closerName, DateTime closeTime, string reason, string treatmentMethod, string result)
    {
        // All eight values are simple parameters bound from the query string, not a body, so a
        // client must send them as query values even though this is a POST.
        return _service.CloseAsync(id, isClosed, closerId, closerName, closeTime, reason, treatmentMethod, result);
    }

    /// <summary>
    /// 按Id获取
    /// </summary>
    /// <param name="id">Id</param>
    /// <returns>应变补偿记录</returns>
    [HttpGet]
    [Route("{id}")]
    public virtual Task<StretchRecordDto> GetAsync(Guid id)
    {
        return _service.GetAsync(id);
    }

    /// <summary>
    /// 获取分页列表
    /// </summary>
    /// <param name="input">输入</param>
    /// <returns>应变补偿记录列表</returns>
    [HttpGet]
    [Route("")]
    public virtual Task<PagedResultDto<StretchRecordDto>> GetListAsync([FromQuery] StretchRecordPagedAndSortedResultRequestDto input)
    {
        // The derived request type carries any extra filters, bound from the query string through
        // FromQuery.
        return _service.GetListAsync(input);
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    /// <param name="id">记录Id</param>
    /// <returns>记录数据</returns>
    [HttpPost]
    [Route("reset-data")]
    public virtual Task<StretchRecordDto> ResetDataAsync(Guid id)
    {
        // Reset, update, retransmission and alarm checks are POST routes with fixed names, so they
        // never clash with the GET "{id}" route.
        return _service.ResetDataAsync(id);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="input">输入内容</param>
    /// <returns>应变补偿记录</returns>
    [HttpPost]
    [Route("update")]
    public Task<StretchRecordDto> UpdateAsync(Guid id, UpdateStretchRecordDto input)
    {
        // Unlike the other actions this one is not virtual, so a derived controller cannot
        // override it.
        return _service.UpdateAsync(id, input);
    }

    /// <summary>
    /// 根据Id重传数据
    /// </summary>
    /// <param name="id">记录Id</param>
    [HttpPost]
    [Route("retransmission")]
    public Task RetransmissionAsync(Guid id)
    {
        // The task result carries no data; the caller learns of failure only through an exception
        // raised by the service.
        return _service.RetransmissionAsync(id);
    }

    /// <summary>
    /// 检查报警
    /// </summary>
    /// <param name="clientId">终端Id</param>
    [HttpPost]
    [Route("check-alarm")]
    public Task CheckAlarmAsync(Guid clientId)
    {
        // The check is keyed by terminal id, not record id, so it covers whatever records the
        // service links to that terminal.
        return _service.CheckAlarmAsync(clientId);
    }

    #endregion
}
