// Stand-in for the DTO types of the ABP package Volo.Abp.Ddd.Application.Contracts, which NuGet
// here does not serve. Written from this project's callers.
using System.Collections.Generic;
using Volo.Abp.Data;

namespace Volo.Abp.Application.Dtos
{
    /// <summary>
    /// 带主键的数据传输对象
    /// </summary>
    public abstract class EntityDto<TKey>
    {
        /// <summary>
        /// 主键
        /// </summary>
        public TKey Id { get; set; }
    }

    /// <summary>
    /// 带主键与扩展属性的数据传输对象
    /// </summary>
    public abstract class ExtensibleEntityDto<TKey> : EntityDto<TKey>, IHasExtraProperties
    {
        /// <summary>
        /// 扩展属性
        /// </summary>
        public ExtraPropertyDictionary ExtraProperties { get; set; } = new ExtraPropertyDictionary();
    }

    /// <summary>
    /// 分页结果
    /// </summary>
    public class PagedResultDto<T>
    {
        public PagedResultDto(long totalCount, IReadOnlyList<T> items)
        {
            TotalCount = totalCount;
            Items = items;
        }

        /// <summary>
        /// 总数
        /// </summary>
        public long TotalCount { get; set; }

        /// <summary>
        /// 当前页的数据
        /// </summary>
        public IReadOnlyList<T> Items { get; set; }
    }

    /// <summary>
    /// 分页与排序请求
    /// </summary>
    public class PagedAndSortedResultRequestDto
    {
        /// <summary>
        /// 跳过的条数
        /// </summary>
        public int SkipCount { get; set; }

        /// <summary>
        /// 每页最多条数
        /// </summary>
        public int MaxResultCount { get; set; } = 10;

        /// <summary>
        /// 排序，如 "Name desc"
        /// </summary>
        public string Sorting { get; set; }
    }
}
