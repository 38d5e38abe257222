using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Records.Dtos;

/// <summary>
/// 应变记录分页查询参数
/// </summary>
public class StretchRecordPagedAndSortedResultRequestDto : PagedAndSortedResultRequestDto
{
    /// <summary>
    /// 终端ID，给出时按终端筛选
    /// </summary>
    public Guid? ClientId { get; set; }

    /// <summary>
    /// 是否合格，给出时按合格筛选
    /// </summary>
    public bool? IsQualified { get; set; }
}
