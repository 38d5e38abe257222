using System;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 临时应变明细创建输入内容
/// </summary>
public class CreateStretchTemporaryDetailDto : UpdateStretchTemporaryDetailDto
{
    /// <summary>
    /// 记录ID
    /// </summary>
    public Guid RecordId { get; set; }
}
