/*
 * Yields a predicate that keeps usage rows whose IsException flag equals the value given to the
 * constructor; true selects only exception rows, false only non-exception rows.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageFilters
{
    public class UnifiedApplicationUsageSpecificationIsException : IFilter<UnifiedApplicationUsage>
    {
        private readonly bool _isException;

        public UnifiedApplicationUsageSpecificationIsException(bool isException)
        {
            _isException = isException;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationUsage, bool>> Filter
        {
            get
            {
                return (x => x.IsException == _isException);
            }
        }
    }
}
