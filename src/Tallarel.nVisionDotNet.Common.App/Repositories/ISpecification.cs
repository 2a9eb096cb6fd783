using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Repositories;

public interface ISpecification<TEntity> : IBaseSpecification<TEntity>
    where TEntity : class, IEntity
{
    IOrder<TEntity> OrderBy();
    /// <summary>
    /// Null Skip or Take means no offset or limit.
    /// </summary>
    int? Skip { get; set; }
    int? Take { get; set; }
}

public interface ISpecification<TEntity, TDto> : ISpecification<TEntity>
    where TEntity : class, IEntity
{
    Expression<Func<TEntity, TDto>> Selector { get; }
}

/// <summary>
/// Groups by key and projects each group; ordering, Skip and Take apply to the entity rows before
/// they are grouped.
/// </summary>
public interface ISpecification<TEntity, TDto, TGroupKey> : ISpecification<TEntity>
    where TEntity : class, IEntity
{
    Expression<Func<TEntity, TGroupKey>> GroupBy { get; }
    Expression<Func<IGrouping<TGroupKey, TEntity>, TDto>> Selector { get; }
}
