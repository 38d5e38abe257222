// Stand-in for the ABP package Volo.Abp.Localization, which NuGet here does not serve. Written
// from this project's callers: resources with JSON texts in the virtual file system, looked up in
// the current UI culture, then the resource's default culture, then its base resources, else the
// key itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.Localization
{
    /// <summary>
    /// 本地化配置
    /// </summary>
    public class AbpLocalizationOptions
    {
        /// <summary>
        /// 本地化资源
        /// </summary>
        public LocalizationResourceDictionary Resources { get; } = new LocalizationResourceDictionary();
    }

    /// <summary>
    /// 按资源类型登记的本地化资源
    /// </summary>
    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName)
        {
            var resource = new LocalizationResource(defaultCultureName);
            Add(typeof(TResource), resource);
            return resource;
        }

        public LocalizationResource Get<TResource>()
        {
            return this[typeof(TResource)];
        }
    }

    /// <summary>
    /// 本地化资源
    /// </summary>
    public class LocalizationResource
    {
        public LocalizationResource(string defaultCultureName)
        {
            DefaultCultureName = defaultCultureName;
        }

        /// <summary>
        /// 默认语言
        /// </summary>
        public string DefaultCultureName { get; }

        /// <summary>
        /// 找不到文本时依次查找的资源
        /// </summary>
        public List<Type> BaseResourceTypes { get; } = new List<Type>();

        /// <summary>
        /// 虚拟文件系统中存放JSON文本的目录
        /// </summary>
        public List<string> VirtualJsonPaths { get; } = new List<string>();

        public LocalizationResource AddVirtualJson(string virtualPath)
        {
            VirtualJsonPaths.Add(virtualPath);
            return this;
        }

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }
    }

    /// <summary>
    /// 读取资源JSON文本的本地化工厂
    /// </summary>
    public class AbpStringLocalizerFactory : IStringLocalizerFactory
    {
        private readonly AbpLocalizationOptions _options;
        private readonly IFileProvider _fileProvider;
        private readonly ConcurrentDictionary<Type, Dictionary<string, Dictionary<string, string>>> _texts = new();

        public AbpStringLocalizerFactory(IOptions<AbpLocalizationOptions> options, IOptions<AbpVirtualFileSystemOptions> fileSystemOptions)
        {
            _options = options.Value;
            _fileProvider = new CompositeFileProvider(fileSystemOptions.Value.FileSets);
        }

        public IStringLocalizer Create(Type resourceSource)
        {
            return new AbpStringLocalizer(this, resourceSource);
        }

        public IStringLocalizer Create(string baseName, string location)
        {
            // This stub throws here. ABP's factory handles this overload by resolving the resource
            // by name or passing the call to the inner ASP.NET Core factory.
            throw new NotSupportedException("Localizers are created by resource type.");
        }

        /// <summary>
        /// 查找文本，找不到时返回null
        /// </summary>
        public string Find(Type resourceType, string name)
        {
            if (!_options.Resources.TryGetValue(resourceType, out var resource))
            {
                return null;
            }
            var texts = _texts.GetOrAdd(resourceType, _ => Load(resource));
            foreach (var culture in new[] { CultureInfo.CurrentUICulture.Name, resource.DefaultCultureName })
            {
                if (texts.TryGetValue(culture, out var cultureTexts) && cultureTexts.TryGetValue(name, out var value))
                {
                    return value;
                }
            }
            return resource.BaseResourceTypes.Select(type => Find(type, name)).FirstOrDefault(value => value != null);
        }

        private Dictionary<string, Dictionary<string, string>> Load(LocalizationResource resource)
        {
            // Each file is {"culture": "...", "texts": {"key": "text"}}.
            var texts = new Dictionary<string, Dictionary<string, string>>();
            foreach (var path in resource.VirtualJsonPaths)
            {
                foreach (var file in _fileProvider.GetDirectoryContents(path).Where(file => file.Name.EndsWith(".json")))
                {
                    using var stream = file.CreateReadStream();
                    using var document = JsonDocument.Parse(stream);
                    texts[document.RootElement.GetProperty("culture").GetString()] =
                        document.RootElement.GetProperty("texts").Deserialize<Dictionary<string, string>>();
                }
            }
            return texts;
        }
    }

    /// <summary>
    /// 一个资源的本地化文本
    /// </summary>
    public class AbpStringLocalizer : IStringLocalizer
    {
        private readonly AbpStringLocalizerFactory _factory;
        private readonly Type _resourceType;

        public AbpStringLocalizer(AbpStringLocalizerFactory factory, Type resourceType)
        {
            _factory = factory;
            _resourceType = resourceType;
        }

        public LocalizedString this[string name]
        {
            get
            {
                var value = _factory.Find(_resourceType, name);
                return new LocalizedString(name, value ?? name, value == null);
            }
        }

        public LocalizedString this[string name, params object[] arguments]
        {
            get
            {
                var text = this[name];
                return new LocalizedString(name, string.Format(text.Value, arguments), text.ResourceNotFound);
            }
        }

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
        {
            // This stub throws here. ABP returns the resource's texts.
            throw new NotSupportedException("Texts are looked up by name.");
        }
    }
}
