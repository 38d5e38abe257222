namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 临时应变明细数据传输对象
/// </summary>
public class StretchTemporaryDetailDto : StretchDetailDto
{
}
