using System;

namespace Zalvotia.Lantavia.Stretch.Clients;

/// <summary>
/// 应变终端
/// </summary>
public class StretchClient
{
    /// <summary>
    /// 主键ID
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }
}
