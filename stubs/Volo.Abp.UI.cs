// Stand-in for the resource type of the ABP package Volo.Abp.UI, which NuGet here does not
// serve. It has no texts of its own here.
namespace Localization.Resources.AbpUi
{
    /// <summary>
    /// 公共界面文本资源
    /// </summary>
    public class AbpUiResource
    {
    }
}
