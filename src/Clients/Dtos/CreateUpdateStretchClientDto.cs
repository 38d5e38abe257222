namespace Zalvotia.Lantavia.Stretch.Clients.Dtos;

/// <summary>
/// 应变终端新增、编辑参数
/// </summary>
public class CreateUpdateStretchClientDto
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }
}
