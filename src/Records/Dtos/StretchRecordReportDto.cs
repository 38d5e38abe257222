using System;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 应变记录统计报表：开始时间（含）至结束时间（不含）
/// </summary>
public class StretchRecordReportDto
{
    /// <summary>
    /// 开始时间
    /// </summary>
    public DateTime StartTime { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime EndTime { get; set; }

    /// <summary>
    /// 记录总数
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// 合格数
    /// </summary>
    public int QualifiedCount { get; set; }

    /// <summary>
    /// 不合格数
    /// </summary>
    public int UnqualifiedCount { get; set; }
}
