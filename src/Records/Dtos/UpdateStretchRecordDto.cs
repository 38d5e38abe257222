using Volo.Abp.Data;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 应变记录更新参数，可带扩展属性
/// </summary>
public class UpdateStretchRecordDto : IHasExtraProperties
{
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
    /// 扩展属性，按名称写入记录
    /// </summary>
    public ExtraPropertyDictionary ExtraProperties { get; set; } = new ExtraPropertyDictionary();
}
