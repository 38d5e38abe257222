using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Lantavia.Stretch.Clients.Dtos;

/// <summary>
/// 应变终端信息数据传输对象
/// </summary>
public class StretchClientDto : EntityDto<Guid>
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }
}
