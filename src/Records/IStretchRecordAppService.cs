using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录服务
/// </summary>
public interface IStretchRecordAppService
{
    /// <summary>
    /// 获取报表：截至本月的十二个月，每月一条
    /// </summary>
    Task<List<StretchRecordReportDto>> GetReportListAsync();

    /// <summary>
    /// 获取记录统计
    /// </summary>
    Task<StretchRecordCountDto> GetCountAsync();

    /// <summary>
    /// 获取统计报表：startTime &lt;= 记录时间 &lt; endTime
    /// </summary>
    Task<StretchRecordReportDto> GetCountReportAsync(DateTime startTime, DateTime endTime);

    /// <summary>
    /// 闭合报警记录
    /// </summary>
    Task<StretchRecordDto> CloseAsync(Guid id, bool isClosed, Guid? closerId, string closerName, DateTime closeTime, string reason, string treatmentMethod, string result);

    /// <summary>
    /// 按Id获取
    /// </summary>
    Task<StretchRecordDto> GetAsync(Guid id);

    /// <summary>
    /// 获取分页列表
    /// </summary>
    Task<PagedResultDto<StretchRecordDto>> GetListAsync(StretchRecordPagedAndSortedResultRequestDto input);

    /// <summary>
    /// 重置数据：按明细重算是否合格并清除闭合
    /// </summary>
    Task<StretchRecordDto> ResetDataAsync(Guid id);

    /// <summary>
    /// 更新
    /// </summary>
    Task<StretchRecordDto> UpdateAsync(Guid id, UpdateStretchRecordDto input);

    /// <summary>
    /// 根据Id重传数据：以临时明细替换记录明细
    /// </summary>
    Task RetransmissionAsync(Guid id);

    /// <summary>
    /// 检查报警：按明细重算终端所有记录是否合格
    /// </summary>
    Task CheckAlarmAsync(Guid clientId);
}
