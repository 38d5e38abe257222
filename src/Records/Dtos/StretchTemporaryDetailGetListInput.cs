using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 临时应变明细分页查询参数
/// </summary>
public class StretchTemporaryDetailGetListInput : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// 记录ID，给出时按记录筛选
    /// </summary>
    public Guid? RecordId { get; set; }
}
