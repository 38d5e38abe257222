/*
 * Entity Framework Core context over terminals, records, details and temporary details, with a
 * lookup that turns a missing key into an exception. A record's extra properties are stored as one
 * JSON text column. One ToJson helper feeds both the value conversion and the change comparer, so
 * the text written and the text compared are produced the same way.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Clients;
using Zalvotia.Lantavia.Stretch.Records;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Volo.Abp;
using Volo.Abp.Data;

namespace Zalvotia.Lantavia.Stretch.EntityFrameworkCore;

/// <summary>
/// 应变模块数据库上下文
/// </summary>
public class StretchDbContext : DbContext
{
    public StretchDbContext(DbContextOptions<StretchDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// 应变终端
    /// </summary>
    public DbSet<StretchClient> StretchClients { get; set; }

    /// <summary>
    /// 应变记录
    /// </summary>
    public DbSet<StretchRecord> StretchRecords { get; set; }

    /// <summary>
    /// 应变记录明细
    /// </summary>
    public DbSet<StretchDetail> StretchDetails { get; set; }

    /// <summary>
    /// 临时应变明细
    /// </summary>
    public DbSet<StretchTemporaryDetail> StretchTemporaryDetails { get; set; }

    /// <summary>
    /// 按ID获取实体，不存在时抛出异常
    /// </summary>
    public async Task<TEntity> GetAsync<TEntity>(Guid id) where TEntity : class
    {
        // FindAsync checks tracked entities before querying and gives null for an unknown key.
        // That null becomes an AbpException naming the type and id. The single Guid must be the
        // entity's whole key.
        return await FindAsync<TEntity>(id) ?? throw new AbpException($"There is no {typeof(TEntity).Name} with id {id}.");
    }

    /// <summary>
    /// Two dictionaries count as unchanged only when their serialized text matches, so equal
    /// entries serialized in a different order count as changed. The snapshot is a JSON round trip,
    /// so edits made in place to the tracked dictionary are still detected on save.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        // Extra properties are one JSON text column, compared by that text to see changes.
        modelBuilder.Entity<StretchRecord>().Property(r => r.ExtraProperties).HasConversion(
            properties => ToJson(properties),
            json => JsonSerializer.Deserialize<ExtraPropertyDictionary>(json, (JsonSerializerOptions)null),
            new ValueComparer<ExtraPropertyDictionary>(
                (left, right) => ToJson(left) == ToJson(right),
                properties => ToJson(properties).GetHashCode(),
                properties => JsonSerializer.Deserialize<ExtraPropertyDictionary>(ToJson(properties), (JsonSerializerOptions)null)));
    }

    private static string ToJson(ExtraPropertyDictionary properties)
    {
        // Serializes with default options, the same as the deserializing side of the conversion.
        return JsonSerializer.Serialize(properties);
    }
}
