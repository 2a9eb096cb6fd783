/*
 * Turns repository specifications into EF Core query operators. ApplyFilters sets tracking and
 * combines the specification's filters into one Where. ApplyOrderingAndPaging, with an entity
 * overload and a DTO overload, adds ordering, then Skip, then Take. ApplyInclude adds the
 * specification's navigation includes.
 */
using Tallarel.nVisionDotNet.Common.App.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

public static class IQueryableExtensions
{
    public static IQueryable<TEntity> ApplyFilters<TEntity>(
        this IQueryable<TEntity> query,
        IBaseSpecification<TEntity> specification,
        bool asNoTracking = false)
        where TEntity : class, IEntity
    {
        if (asNoTracking)
        {
            // No-tracking queries return entities that are not attached to the change tracker, so
            // later saves will not pick up changes to them.
            query = query.AsNoTracking();
        }

        var filters = specification.AsEnumerableFilters();
        // A null filter set means no Where is added.
        if (filters is not null)
        {
            // The AndAlso helper combines the individual filter expressions into one predicate, so
            // a single Where carries all of them.
            query = query.Where(filters
                .Select(x => x.Filter)
                .AndAlso());
        }

        return query;
    }

    public static IQueryable<TEntity> ApplyOrderingAndPaging<TEntity>(
        this IQueryable<TEntity> query,
        ISpecification<TEntity> specification) where TEntity : class, IEntity
    {
        // Ordering comes before paging so Skip and Take work on a stable order. For example, Skip
        // 20 with Take 10 returns the 21st to 30th ordered rows.
        var order = specification.OrderBy();
        if (order is not null)
        {
            query = order.ToOrderExpression(query);
        }

        if (specification.Skip.HasValue)
        {
            query = query.Skip(specification.Skip.Value);
        }

        if (specification.Take.HasValue)
        {
            query = query.Take(specification.Take.Value);
        }

        return query;
    }

    /// <summary>
    /// Performs the same steps as the entity overload, but on an already projected DTO query.
    /// </summary>
    public static IQueryable<TDto> ApplyOrderingAndPaging<TEntity, TDto>(
        this IQueryable<TDto> query,
        IDistinctSpecification<TEntity, TDto> specification) where TEntity : class, IEntity
    {
        var order = specification.OrderBy();
        if (order is not null)
        {
            query = order.ToOrderExpression(query);
        }

        if (specification.Skip.HasValue)
        {
            query = query.Skip(specification.Skip.Value);
        }

        if (specification.Take.HasValue)
        {
            query = query.Take(specification.Take.Value);
        }

        return query;
    }

    public static IQueryable<TEntity> ApplyInclude<TEntity>(
        this IQueryable<TEntity> query,
        IIncludeTreeExpression<TEntity>[] includes)
        where TEntity : class, IEntity
    {
        // Collection (many) navigations are loaded with split queries.
        if (includes.Any(x => x.JoinMany))
        {
            // AsSplitQuery is applied once for the whole query, even if several includes are
            // collection navigations.
            query = query.AsSplitQuery();
        }

        // Includes are applied in array order through the single-include overload. An empty array
        // leaves the query unchanged.
        return includes.Aggregate(query, (current, include) => current.ApplyInclude(include));
    }
}
