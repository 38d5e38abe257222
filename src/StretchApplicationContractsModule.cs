/*
 * Registers the assembly's embedded files with the virtual file system. It also adds a
 * StretchResource localization resource whose default culture is zh-Hans and whose JSON texts are
 * read from /Localization/Stretch among those files.
 */
using Zalvotia.Lantavia.Stretch.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Zalvotia.Lantavia.Stretch;

/// <summary>
/// 应变模块契约：本地化资源及其文本
/// </summary>
public class StretchApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<StretchApplicationContractsModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Add<StretchResource>("zh-Hans")
                .AddVirtualJson("/Localization/Stretch");
        });
    }
}
