/*
 * Maps the two optional criteria for usage-in-group rows onto filters; a criterion with no value
 * adds nothing, so an empty specification yields an empty sequence.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    public class UnifiedApplicationUsageInGroupSpecification : ISpecification<UnifiedApplicationUsageInGroup>
    {
        public ProductivityLevel? ProductivityLevel { get; set; }
        public bool? IsException { get; set; }

        public IEnumerable<IFilter<UnifiedApplicationUsageInGroup>> AsEnumerableFilters()
        {
            // Each property is checked on its own, so both filters can be yielded together.
            if (ProductivityLevel.HasValue)
            {
                yield return new UnifiedApplicationUsageFilters.UnifiedApplicationUsageInGroupSpecificationProductivityLevel(ProductivityLevel.Value);
            }

            if (IsException.HasValue)
            {
                yield return new UnifiedApplicationUsageFilters.UnifiedApplicationUsageInGroupSpecificationIsException(IsException.Value);
            }
        }
    }
}
