using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 应变记录明细数据传输对象
/// </summary>
public class StretchDetailDto : EntityDto<Guid>
{
    /// <summary>
    /// 记录ID
    /// </summary>
    public Guid RecordId { get; set; }

    /// <summary>
    /// 孔位
    /// </summary>
    public string HoleLocation { get; set; }

    /// <summary>
    /// 孔号
    /// </summary>
    public string Hole { get; set; }

    /// <summary>
    /// A1端名称
    /// </summary>
    public string Name1 { get; set; }

    /// <summary>
    /// A2端名称
    /// </summary>
    public string Name2 { get; set; }

    /// <summary>
    /// 记录时间
    /// </summary>
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// 是否合格
    /// </summary>
    public bool IsQualified { get; set; }

    /// <summary>
    /// 张拉控制力
    /// </summary>
    public double TensionControl { get; set; }

    /// <summary>
    /// 理论荷载
    /// </summary>
    public double TheoryLoad { get; set; }

    /// <summary>
    /// 理论伸长值
    /// </summary>
    public double TheoryElongation { get; set; }

    /// <summary>
    /// 实际伸长值
    /// </summary>
    public double ActualElongation { get; set; }

    /// <summary>
    /// 伸长量偏差
    /// </summary>
    public double ElongationMargin { get; set; }

    /// <summary>
    /// A1端10%压力
    /// </summary>
    public double A110Pressure { get; set; }

    /// <summary>
    /// A1端20%压力
    /// </summary>
    public double A120Pressure { get; set; }

    /// <summary>
    /// A1端50%压力
    /// </summary>
    public double A150Pressure { get; set; }

    /// <summary>
    /// A1端100%压力
    /// </summary>
    public double A1100Pressure { get; set; }

    /// <summary>
    /// A1端110%压力
    /// </summary>
    public double A1110Pressure { get; set; }

    /// <summary>
    /// A1端10%荷载
    /// </summary>
    public double A110Load { get; set; }

    /// <summary>
    /// A1端20%荷载
    /// </summary>
    public double A120Load { get; set; }

    /// <summary>
    /// A1端50%荷载
    /// </summary>
    public double A150Load { get; set; }

    /// <summary>
    /// A1端100%荷载
    /// </summary>
    public double A1100Load { get; set; }

    /// <summary>
    /// A1端110%荷载
    /// </summary>
    public double A1110Load { get; set; }

    /// <summary>
    /// A1端10%伸长值
    /// </summary>
    public double A110Elongation { get; set; }

    /// <summary>
    /// A1端20%伸长值
    /// </summary>
    public double A120Elongation { get; set; }

    /// <summary>
    /// A1端50%伸长值
    /// </summary>
    public double A150Elongation { get; set; }

    /// <summary>
    /// A1端100%伸长值
    /// </summary>
    public double A1100Elongation { get; set; }

    /// <summary>
    /// A1端110%伸长值
    /// </summary>
    public double A1110Elongation { get; set; }

    /// <summary>
    /// A1端回缩量
    /// </summary>
    public double A1RetractionAmount { get; set; }

    /// <summary>
    /// A1端实际伸长值
    /// </summary>
    public double A1ActualElongation { get; set; }

    /// <summary>
    /// A2端10%压力
    /// </summary>
    public double A210Pressure { get; set; }

    /// <summary>
    /// A2端20%压力
    /// </summary>
    public double A220Pressure { get; set; }

    /// <summary>
    /// A2端50%压力
    /// </summary>
    public double A250Pressure { get; set; }

    /// <summary>
    /// A2端100%压力
    /// </summary>
    public double A2100Pressure { get; set; }

    /// <summary>
    /// A2端110%压力
    /// </summary>
    public double A2110Pressure { get; set; }

    /// <summary>
    /// A2端10%荷载
    /// </summary>
    public double A210Load { get; set; }

    /// <summary>
    /// A2端20%荷载
    /// </summary>
    public double A220Load { get; set; }

    /// <summary>
    /// A2端50%荷载
    /// </summary>
    public double A250Load { get; set; }

    /// <summary>
    /// A2端100%荷载
    /// </summary>
    public double A2100Load { get; set; }

    /// <summary>
    /// A2端110%荷载
    /// </summary>
    public double A2110Load { get; set; }

    /// <summary>
    /// A2端10%伸长值
    /// </summary>
    public double A210Elongation { get; set; }

    /// <summary>
    /// A2端20%伸长值
    /// </summary>
    public double A220Elongation { get; set; }

    /// <summary>
    /// A2端50%伸长值
    /// </summary>
    public double A250Elongation { get; set; }

    /// <summary>
    /// A2端100%伸长值
    /// </summary>
    public double A2100Elongation { get; set; }

    /// <summary>
    /// A2端110%伸长值
    /// </summary>
    public double A2110Elongation { get; set; }

    /// <summary>
    /// A2端回缩量
    /// </summary>
    public double A2RetractionAmount { get; set; }

    /// <summary>
    /// A2端实际伸长值
    /// </summary>
    public double A2ActualElongation { get; set; }

    /// <summary>
    /// 千斤顶编号1
    /// </summary>
    public string JackNo1 { get; set; }

    /// <summary>
    /// 千斤顶编号2
    /// </summary>
    public string JackNo2 { get; set; }

    /// <summary>
    /// 千斤顶编号3
    /// </summary>
    public string JackNo3 { get; set; }

    /// <summary>
    /// 千斤顶编号4
    /// </summary>
    public string JackNo4 { get; set; }

    /// <summary>
    /// 油压表编号1
    /// </summary>
    public string OilPressureGaugeNo1 { get; set; }

    /// <summary>
    /// 油压表编号2
    /// </summary>
    public string OilPressureGaugeNo2 { get; set; }

    /// <summary>
    /// 油压表编号3
    /// </summary>
    public string OilPressureGaugeNo3 { get; set; }

    /// <summary>
    /// 油压表编号4
    /// </summary>
    public string OilPressureGaugeNo4 { get; set; }

    /// <summary>
    /// 标定日期1
    /// </summary>
    public DateTime? CalibrationDate1 { get; set; }

    /// <summary>
    /// 标定日期2
    /// </summary>
    public DateTime? CalibrationDate2 { get; set; }

    /// <summary>
    /// 标定日期3
    /// </summary>
    public DateTime? CalibrationDate3 { get; set; }

    /// <summary>
    /// 标定日期4
    /// </summary>
    public DateTime? CalibrationDate4 { get; set; }
}
