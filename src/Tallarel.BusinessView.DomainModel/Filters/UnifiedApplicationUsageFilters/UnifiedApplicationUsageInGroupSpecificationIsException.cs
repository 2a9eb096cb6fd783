/*
 * Yields a predicate that keeps usage-in-group rows whose IsException flag equals the given value,
 * so true selects only exception rows and false only the rest.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageFilters
{
    public class UnifiedApplicationUsageInGroupSpecificationIsException : IFilter<UnifiedApplicationUsageInGroup>
    {
        private readonly bool _isException;

        public UnifiedApplicationUsageInGroupSpecificationIsException(bool isException)
        {
            _isException = isException;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationUsageInGroup, bool>> Filter
        {
            get
            {
                return (x => x.IsException == _isException);
            }
        }
    }
}
