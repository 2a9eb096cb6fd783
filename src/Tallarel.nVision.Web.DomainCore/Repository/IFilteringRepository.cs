using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
    /// <summary>
    /// Get applies every filter (all must match); the extensions in FilteringRepositoryExtensions
    /// add the IFilter and ordering forms.
    /// </summary>
    public interface IFilteringRepository<T>
    {
        IQueryable<T> Get(IEnumerable<Expression<Func<T, bool>>> filters);
    }
}
