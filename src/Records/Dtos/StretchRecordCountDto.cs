namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 应变记录统计
/// </summary>
public class StretchRecordCountDto
{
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

    /// <summary>
    /// 报警数：不合格且未闭合
    /// </summary>
    public int AlarmCount { get; set; }
}
