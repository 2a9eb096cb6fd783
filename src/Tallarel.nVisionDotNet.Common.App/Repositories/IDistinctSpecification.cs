/*
 * Describes a projected query: the base filters, a selector into TDto, an ordering applied to the
 * projected rows rather than the entities, and optional Skip and Take.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using System;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Repositories;

public interface IDistinctSpecification<TEntity, TDto> : IBaseSpecification<TEntity>
    where TEntity : class, IEntity
{
    Expression<Func<TEntity, TDto>> Selector { get; }
    IOrder<TDto> OrderBy();
    int? Skip { get; set; }
    int? Take { get; set; }
}
