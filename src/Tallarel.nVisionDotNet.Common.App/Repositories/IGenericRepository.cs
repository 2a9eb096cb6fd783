/*
 * Declares data access for entities keyed by TKey. It covers paged queries driven by
 * specifications, include trees for loading related data, projection to DTOs, lookup by id, and
 * adding and removing entities. Projection works either through a specification's selector or
 * through the TDto type argument alone. Query results come back as PageResultV2.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Common.App.Repositories;

public interface IGenericRepository<T, in TKey> where T : class, IEntity<TKey>
{
    Task<PageResultV2<T>> GetAsync(ISpecification<T> specification, CancellationToken cancellationToken);
    /// <summary>
    /// Each include is a tree expression that describes a chain of related entities to load along
    /// with the results.
    /// </summary>
    Task<PageResultV2<T>> GetAsync(ISpecification<T> specification, IIncludeTreeExpression<T>[] includes,
        CancellationToken cancellationToken);
    ValueTask<T?> GetByIdAsync(TKey id, CancellationToken cancellationToken);
    Task<T?> GetByIdAsync(TKey id, IIncludeTreeExpression<T>[] includes, CancellationToken cancellationToken);
    /// <summary>
    /// This specification has no selector, so the projection is chosen by the TDto type argument
    /// alone.
    /// </summary>
    Task<PageResultV2<TDto>> GetAsync<TDto>(ISpecification<T> specification, CancellationToken cancellationToken)
        where TDto : class;

    // special access to deleted entities
    Task<PageResultV2<TDto>> GetWithDeletedAsync<TDto>(ISpecification<T> specification, CancellationToken cancellationToken)
        where TDto : class;


    Task<PageResultV2<TDto>> GetAsync<TDto>(ISpecification<T, TDto> specification, CancellationToken cancellationToken);
    
    // special access to deleted entities
    Task<PageResultV2<TDto>> GetWithDeletedAsync<TDto>(ISpecification<T, TDto> specification, CancellationToken cancellationToken);
    
    /// <summary>
    /// Ordering comes from the specification's IOrder over TDto, so it sorts the distinct projected
    /// rows.
    /// </summary>
    Task<PageResultV2<TDto>> GetDistinctAsync<TDto>(IDistinctSpecification<T, TDto> specification,
        CancellationToken cancellationToken);
    ValueTask<TDto?> GetByIdAsync<TDto>(TKey id, CancellationToken cancellationToken) where TDto : class;
    /// <summary>
    /// Returns the added entity as a ValueTask. Remove, by contrast, is synchronous and returns
    /// nothing.
    /// </summary>
    ValueTask<T> AddAsync(T entity, CancellationToken cancellationToken);
    void Remove(T entity);
}
