/*
 * Maps the optional productivity level and exception flag for usage rows onto filters, yielding
 * one filter for each criterion that has a value and none for criteria left null.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    public class UnifiedApplicationUsageSpecification : ISpecification<UnifiedApplicationUsage>
    {
        public ProductivityLevel? ProductivityLevel { get; set; }
        public bool? IsException { get; set; }

        /// <summary>
        /// Evaluated lazily, so the filters use the property values as they stand when the sequence
        /// is enumerated.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplicationUsage>> AsEnumerableFilters()
        {
            if (ProductivityLevel.HasValue)
            {
                yield return new UnifiedApplicationUsageFilters.UnifiedApplicationUsageSpecificationProductivityLevel(ProductivityLevel.Value);
            }

            if (IsException.HasValue)
            {
                yield return new UnifiedApplicationUsageFilters.UnifiedApplicationUsageSpecificationIsException(IsException.Value);
            }
        }
    }
}
