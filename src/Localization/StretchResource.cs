namespace Zalvotia.Lantavia.Stretch.Localization;

/// <summary>
/// 应变模块本地化资源
/// </summary>
public class StretchResource
{
}
