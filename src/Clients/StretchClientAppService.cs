/*
 * Serves create, read, update, delete and paged listing of terminals directly on StretchDbContext.
 * Lookups by id go through the context's GetAsync, so an unknown id raises an exception. Each
 * write is saved at once with SaveChangesAsync.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Zalvotia.Lantavia.Stretch.Clients.Dtos;
using Zalvotia.Lantavia.Stretch.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;

namespace Zalvotia.Lantavia.Stretch.Clients;

/// <summary>
/// 应变终端服务
/// </summary>
public class StretchClientAppService : IStretchClientAppService, ITransientDependency
{
    private readonly StretchDbContext _dbContext;

    public StretchClientAppService(StretchDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<StretchClientDto> GetAsync(Guid id)
    {
        return (await _dbContext.GetAsync<StretchClient>(id)).ToDto();
    }

    public async Task<PagedResultDto<StretchClientDto>> GetListAsync(PagedAndSortedResultRequestDto input)
    {
        var query = _dbContext.StretchClients.AsQueryable();
        // Sorting is a text expression parsed by System.Linq.Dynamic.Core. When it is blank the
        // list sorts by Name, so pages come back in a fixed order.
        var clients = await query
            .OrderBy(input.Sorting.IsNullOrWhiteSpace() ? nameof(StretchClient.Name) : input.Sorting)
            .PageBy(input.SkipCount, input.MaxResultCount)
            .ToListAsync();
        // The total is counted on the unpaged query, so with 30 clients and MaxResultCount 10 it
        // reports 30 alongside 10 items.
        return new PagedResultDto<StretchClientDto>(await query.CountAsync(), clients.Select(c => c.ToDto()).ToList());
    }

    public async Task<StretchClientDto> CreateAsync(CreateUpdateStretchClientDto input)
    {
        var client = new StretchClient();
        input.MapTo(client);
        // EF Core assigns the Guid key when the entity is added, so the returned DTO carries the
        // new id.
        _dbContext.StretchClients.Add(client);
        await _dbContext.SaveChangesAsync();
        return client.ToDto();
    }

    public async Task<StretchClientDto> UpdateAsync(Guid id, CreateUpdateStretchClientDto input)
    {
        // The entity comes back tracked, so whatever is mapped onto it is what SaveChangesAsync
        // writes. An unknown id throws before anything changes.
        var client = await _dbContext.GetAsync<StretchClient>(id);
        input.MapTo(client);
        await _dbContext.SaveChangesAsync();
        return client.ToDto();
    }

    public async Task DeleteAsync(Guid id)
    {
        // An unknown id throws inside GetAsync, so nothing is removed or saved.
        _dbContext.StretchClients.Remove(await _dbContext.GetAsync<StretchClient>(id));
        await _dbContext.SaveChangesAsync();
    }
}
