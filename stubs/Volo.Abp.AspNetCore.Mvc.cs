// Stand-in for the ABP package Volo.Abp.AspNetCore.Mvc, which NuGet here does not serve.
// Written from this project's callers: the controllers' base class and the MVC module.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc
{
    /// <summary>
    /// 控制器基类：本地化与日志取自当前请求的服务
    /// </summary>
    public abstract class AbpController : Controller
    {
        private IStringLocalizer _localizer;
        private ILogger _logger;

        /// <summary>
        /// 本地化资源类型
        /// </summary>
        protected Type LocalizationResource { get; set; }

        /// <summary>
        /// 本地化资源的文本
        /// </summary>
        protected IStringLocalizer L => _localizer ??= HttpContext.RequestServices
            .GetRequiredService<IStringLocalizerFactory>().Create(LocalizationResource);

        /// <summary>
        /// 日志
        /// </summary>
        protected ILogger Logger => _logger ??= HttpContext.RequestServices
            .GetRequiredService<ILoggerFactory>().CreateLogger(GetType().FullName);
    }

    /// <summary>
    /// MVC模块：添加控制器、本地化与远程服务的参数绑定
    /// </summary>
    public class AbpAspNetCoreMvcModule : AbpModule
    {
        /// <summary>
        /// The ABP module also builds conventional controllers from application services and
        /// configures much more. This stub only adds controllers, the body-binding convention and
        /// the string localizer factory.
        /// </summary>
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var mvcBuilder = context.Services.AddControllers(options =>
                options.Conventions.Add(new RemoteServiceBodyBindingConvention()));
            context.Services.ExecutePreConfiguredActions(mvcBuilder);
            context.Services.AddSingleton<IStringLocalizerFactory, AbpStringLocalizerFactory>();
        }
    }

    /// <summary>
    /// 远程服务控制器中，非GET、DELETE方法的复杂类型参数从JSON请求体绑定
    /// </summary>
    internal class RemoteServiceBodyBindingConvention : IApplicationModelConvention
    {
        public void Apply(ApplicationModel application)
        {
            var actions = application.Controllers
                .Where(controller => controller.ControllerType.IsDefined(typeof(RemoteServiceAttribute), true))
                .SelectMany(controller => controller.Actions)
                .Where(action => !action.Attributes.OfType<HttpMethodAttribute>()
                    .SelectMany(attribute => attribute.HttpMethods)
                    .Any(method => method == "GET" || method == "DELETE"));
            foreach (var parameter in actions.SelectMany(action => action.Parameters))
            {
                if (parameter.BindingInfo?.BindingSource == null &&
                    !TypeDescriptor.GetConverter(parameter.ParameterType).CanConvertFrom(typeof(string)))
                {
                    parameter.BindingInfo = BindingInfo.GetBindingInfo(new object[] { new FromBodyAttribute() });
                }
            }
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMvcBuilderExtensions
    {
        /// <summary>
        /// 程序集尚未加入MVC时才加入
        /// </summary>
        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (!mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(part => part.Assembly == assembly))
            {
                mvcBuilder.AddApplicationPart(assembly);
            }
        }
    }
}
