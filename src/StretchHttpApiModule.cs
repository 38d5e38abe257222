/*
 * Plugs the HTTP API layer into ABP: this assembly's controllers join MVC, its embedded files join
 * the virtual file system, and its localization resource inherits the standard UI texts.
 */
using Zalvotia.Lantavia.Stretch.Localization;
using Localization.Resources.AbpUi;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Zalvotia.Lantavia.Stretch;

[DependsOn(
    typeof(StretchApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
public class StretchHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // MVC only finds controllers in registered application parts, and this has to run in
            // pre-configuration, before the MVC builder is set up.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(StretchHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<StretchHttpApiModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Get<StretchResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
