using System;
using Volo.Abp.Data;

namespace Zalvotia.Lantavia.Stretch.Records;

/// <summary>
/// 应变记录
/// </summary>
public class StretchRecord : IHasExtraProperties
{
    /// <summary>
    /// 主键ID
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// 终端ID
    /// </summary>
    public Guid ClientId { get; set; }

    /// <summary>
    /// 工程部位
    /// </summary>
    public string BridgeNo { get; set; }

    /// <summary>
    /// 施工单位
    /// </summary>
    public string ContractingUnit { get; set; }

    /// <summary>
    /// 监理单位
    /// </summary>
    public string SupervisionUnit { get; set; }

    /// <summary>
    /// 合同号
    /// </summary>
    public string Project { get; set; }

    /// <summary>
    /// 记录时间
    /// </summary>
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// 钢绞线束数
    /// </summary>
    public int SteelStrandCount { get; set; }

    /// <summary>
    /// 强度
    /// </summary>
    public double Strength { get; set; }

    /// <summary>
    /// 回缩量
    /// </summary>
    public double RetractionAmount { get; set; }

    /// <summary>
    /// 是否合格：有明细且明细全部合格
    /// </summary>
    public bool IsQualified { get; set; }

    /// <summary>
    /// 报警是否已闭合
    /// </summary>
    public bool IsClosed { get; set; }

    /// <summary>
    /// 闭合人ID
    /// </summary>
    public Guid? CloserId { get; set; }

    /// <summary>
    /// 闭合人名称
    /// </summary>
    public string CloserName { get; set; }

    /// <summary>
    /// 闭合时间
    /// </summary>
    public DateTime? CloseTime { get; set; }

    /// <summary>
    /// 原因
    /// </summary>
    public string Reason { get; set; }

    /// <summary>
    /// 处理过程
    /// </summary>
    public string TreatmentMethod { get; set; }

    /// <summary>
    /// 处理结果
    /// </summary>
    public string Result { get; set; }

    /// <summary>
    /// 扩展属性（以JSON文本存储）
    /// </summary>
    public ExtraPropertyDictionary ExtraProperties { get; set; } = new ExtraPropertyDictionary();
}
