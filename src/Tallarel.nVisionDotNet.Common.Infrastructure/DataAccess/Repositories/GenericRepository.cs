/*
 * Reads and stages writes for one entity type through an Entity Framework Core context, returning
 * query results as PageResultV2 pages. Each query method starts from the context's set for T and
 * applies the specification's filters. It counts the filtered rows only when Skip or Take is set,
 * then applies ordering and paging. It materializes the list as entities, through a Mapster
 * projection, or through the specification's own selector. AddAsync and Remove only change the
 * context's tracking state, and saving is left to whoever owns the context.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Mapster;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;

/// <summary>
/// T must expose an Id of type TKey, which the id lookups compare against; TDbContext is the
/// concrete context injected alongside the mapper.
/// </summary>
public class GenericRepository<T, TKey, TDbContext>
    : IGenericRepository<T, TKey>
    where T : class, IEntity<TKey>
    where TDbContext : DbContext
{
    private readonly IMapper _mapper;
    private readonly TDbContext _dbContext;

    public GenericRepository(IMapper mapper, TDbContext dbContext)
    {
        _mapper = mapper;
        _dbContext = dbContext;
    }

    /// <summary>
    /// Resolved from the context on every access rather than cached in a field, so every method
    /// works against the same context and its change tracker.
    /// </summary>
    protected DbSet<T> DbSet => _dbContext.Set<T>();

    public async Task<PageResultV2<T>> GetAsync(ISpecification<T> specification, 
        CancellationToken cancellationToken)
    {
        var collection = DbSet.ApplyFilters(specification);
        long? overallCount = null;
        // The count runs on the filtered query before ordering and paging, so it is the total over
        // all matching rows. With Skip 20, Take 10 and 95 matching rows, overallCount is 95 while
        // the list holds at most 10.
        if (specification.Take.HasValue || 
            specification.Skip.HasValue) 
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        var list = await collection.ToListAsync(cancellationToken);
        // When neither Skip nor Take is set, the count query is skipped because the unpaged list
        // already holds every match. A missing Skip is reported as 0, and Take passes through as
        // null.
        var pageResult = new PageResultV2<T>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<T>> GetAsync(ISpecification<T> specification,
        IIncludeTreeExpression<T>[] includes,
        CancellationToken cancellationToken)
    {
        // Includes are attached to the same filtered query that is later counted and paged, so the
        // counted and returned rows come from one filter.
        var collection = DbSet.ApplyFilters(specification)
                              .ApplyInclude(includes);

        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        var list = await collection.ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<T>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async ValueTask<T?> GetByIdAsync(TKey id, CancellationToken cancellationToken)
    {
        // FindAsync first checks entities already tracked by the context and queries the database
        // only when none matches. The key is wrapped in an object array because FindAsync takes
        // its key values as objects.
        return await DbSet.FindAsync(new object?[] { id }, cancellationToken);
    }

    public async Task<T?> GetByIdAsync(TKey id,
        IIncludeTreeExpression<T>[] includes,
        CancellationToken cancellationToken)
    {
        // FindAsync cannot apply includes, so this overload queries by Id with
        // FirstOrDefaultAsync. That always hits the database and returns null when no row matches.
        return await DbSet
            .ApplyInclude(includes)
            .FirstOrDefaultAsync(x => x.Id.Equals(id), cancellationToken);
    }

    public async Task<PageResultV2<TDto>> GetAsync<TDto>(ISpecification<T> specification, CancellationToken cancellationToken)
        where TDto : class
    {
        var collection = DbSet.ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        // ProjectToType turns the mapping configured on the injected mapper's Config into a Select
        // inside the query, so only the DTO's columns are read and the results are not tracked
        // entities.
        var list = await collection.ProjectToType<TDto>(_mapper.Config).ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<TDto>> GetWithDeletedAsync<TDto>(ISpecification<T> specification, CancellationToken cancellationToken)
        where TDto : class
    {
        // IgnoreQueryFilters drops the global query filters defined on the model for T, so rows
        // those filters would hide are counted and returned too. The specification's own filters
        // still apply after it.
        var collection = DbSet.IgnoreQueryFilters().ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        var list = await collection.ProjectToType<TDto>(_mapper.Config).ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<TDto>> GetAsync<TDto>(ISpecification<T, TDto> specification,
        CancellationToken cancellationToken)
    {
        var collection = DbSet.ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        // The specification supplies its own Select expression instead of a Mapster mapping. It
        // runs after paging, so Skip and Take step over entity rows.
        var list = await collection.Select(specification.Selector).ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<TDto>> GetDistinctAsync<TDto>(IDistinctSpecification<T, TDto> specification,
        CancellationToken cancellationToken)
    {
        var collection = DbSet.ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            // This count runs on the distinct projected values, matching what the list pages over.
            overallCount = await collection.Select(specification.Selector)
                                           .Distinct()
                                           .CountAsync(cancellationToken);
        }

        // Distinct runs before ordering and paging here, so Skip and Take step over distinct DTO
        // values. With Skip 10, Take 5 and 30 rows collapsing to 12 distinct values, the page
        // holds values 11 and 12, and overallCount is 12.
        var list = await collection.Select(specification.Selector)
                                   .Distinct()
                                   .ApplyOrderingAndPaging(specification)
                                   .ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<TDto>> GetAsync<TDto, TGroupKey>(ISpecification<T, TDto, TGroupKey> specification,
        CancellationToken cancellationToken)
    {
        var collection = DbSet.ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }

        // Ordering and paging run on the entity rows, as the count does, before they are grouped.
        collection = collection.ApplyOrderingAndPaging(specification);
        // Each key produced by GroupBy yields one DTO through the selector, so the list can hold
        // fewer items than the paged entity rows, while overallCount is the entity row count.
        var list = await collection.GroupBy(specification.GroupBy)
                                   .Select(specification.Selector)
                                   .ToListAsync(cancellationToken);

        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async Task<PageResultV2<TDto>> GetWithDeletedAsync<TDto>(ISpecification<T, TDto> specification,
        CancellationToken cancellationToken)
    {
        // Combines IgnoreQueryFilters with the specification's selector, following the same count,
        // page and select order as the selector overload of GetAsync.
        var collection = DbSet.IgnoreQueryFilters().ApplyFilters(specification, true);
        long? overallCount = null;
        if (specification.Take.HasValue ||
            specification.Skip.HasValue)
        {
            overallCount = await collection.CountAsync(cancellationToken);
        }
        collection = collection.ApplyOrderingAndPaging(specification);
        var list = await collection.Select(specification.Selector).ToListAsync(cancellationToken);
        var pageResult = new PageResultV2<TDto>(list,
            overallCount ?? list.Count,
            specification.Skip.GetValueOrDefault(),
            specification.Take);

        return pageResult;
    }

    public async ValueTask<TDto?> GetByIdAsync<TDto>(TKey id, CancellationToken cancellationToken)
        where TDto : class
    {
        // Filters by Id and projects in one query, so unlike FindAsync this does not check tracked
        // entities first. It returns null when no row matches.
        return await DbSet.Where(x => x.Id.Equals(id))
                          .ProjectToType<TDto>(_mapper.Config)
                          .FirstOrDefaultAsync(cancellationToken);
    }

    public async ValueTask<T> AddAsync(T entity, CancellationToken cancellationToken)
    {
        // AddAsync only marks the entity as Added in the change tracker, and no row is written
        // until the context saves changes. The same instance passed in is returned.
        await DbSet.AddAsync(entity, cancellationToken);
        return entity;
    }

    public void Remove(T entity)
    {
        // Marks a tracked entity as Deleted, or detaches it if it was only Added. The database is
        // not touched until the context saves changes.
        DbSet.Remove(entity);
    }
}
