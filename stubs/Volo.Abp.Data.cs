// Stand-in for the extra-property types of the ABP package Volo.Abp.Data, which NuGet here does
// not serve. Written from this project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Volo.Abp.Data
{
    /// <summary>
    /// 带扩展属性的对象
    /// </summary>
    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }

    /// <summary>
    /// 扩展属性：名称到值；从JSON读回的值为JsonElement
    /// </summary>
    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public static class HasExtraPropertiesExtensions
    {
        /// <summary>
        /// 是否有该扩展属性
        /// </summary>
        public static bool HasProperty(this IHasExtraProperties source, string name)
        {
            return source.ExtraProperties.ContainsKey(name);
        }

        /// <summary>
        /// 按名称读取扩展属性并转换为指定类型
        /// </summary>
        public static TProperty GetProperty<TProperty>(this IHasExtraProperties source, string name)
        {
            if (!source.ExtraProperties.TryGetValue(name, out var value) || value == null)
            {
                return default;
            }
            if (value is JsonElement element)
            {
                if (element.ValueKind == JsonValueKind.Null)
                {
                    return default;
                }
                value = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
            return (TProperty)Convert.ChangeType(value, typeof(TProperty), CultureInfo.InvariantCulture);
        }
    }
}
