/*
 * Mapperly generates the bodies of these partial extension methods at build time and copies
 * properties whose names match. RequiredMappingStrategy.Source reports source properties that have
 * no target, which is why the two ignored sources are marked explicitly.
 */
using Zalvotia.Lantavia.Stretch.Clients;
using Zalvotia.Lantavia.Stretch.Clients.Dtos;
using Zalvotia.Lantavia.Stretch.Records;
using Zalvotia.Lantavia.Stretch.Records.Dtos;
using Riok.Mapperly.Abstractions;

namespace Zalvotia.Lantavia.Stretch;

/// <summary>
/// 实体与数据传输对象之间的复制
/// </summary>
[Mapper(RequiredMappingStrategy = RequiredMappingStrategy.Source)]
public static partial class StretchMapper
{
    public static partial StretchClientDto ToDto(this StretchClient client);

    /// <summary>
    /// The MapTo methods write into an entity that is already loaded instead of creating a new one,
    /// so EF Core tracks the changes and the next save writes them.
    /// </summary>
    public static partial void MapTo(this CreateUpdateStretchClientDto input, StretchClient client);

    public static partial StretchRecordDto ToDto(this StretchRecord record);

    /// <summary>
    /// 扩展属性不整体替换，由服务逐个写入
    /// </summary>
    [MapperIgnoreSource(nameof(UpdateStretchRecordDto.ExtraProperties))]
    public static partial void MapTo(this UpdateStretchRecordDto input, StretchRecord record);

    public static partial StretchDetailDto ToDto(this StretchDetail detail);

    public static partial StretchTemporaryDetailDto ToDto(this StretchTemporaryDetail detail);

    public static partial StretchTemporaryDetail ToEntity(this CreateStretchTemporaryDetailDto input);

    public static partial void MapTo(this UpdateStretchTemporaryDetailDto input, StretchTemporaryDetail detail);

    /// <summary>
    /// 重传：临时明细复制为记录明细，主键另行生成
    /// </summary>
    [MapperIgnoreSource(nameof(StretchTemporaryDetail.Id))]
    public static partial StretchDetail ToDetail(this StretchTemporaryDetail detail);
}
