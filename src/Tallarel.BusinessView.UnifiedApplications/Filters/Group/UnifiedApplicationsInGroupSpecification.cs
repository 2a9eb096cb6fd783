/*
 * Collects the optional criteria for listing a group's applications and turns each one that is set
 * into a filter over UnifiedApplicationsForGroup. The result is lazy: filters are built only as
 * the caller enumerates them, in a fixed order from productivity type to phrase search.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters.Group
{
    public class UnifiedApplicationsInGroupSpecification : ISpecification<UnifiedApplicationsForGroup>
    {
        /// <summary>
        /// Here the date range is used only by the new-detection filter.
        /// </summary>
        public DateTime? ActivityDateFrom { get; set; }
        public DateTime? ActivityDateTo { get; set; }
        public UnifiedApplicationType? ApplicationType { get; set; }
        public Guid? CategoryId { get; set; }
        public bool? HasCategory { get; set; }
        public int? MinTimeOfActivity { get; set; }
        public bool? OnlyNewDetected { get; set; }
        public ProductivityLevel? ProductivityType { get; set; }
        public TextSearchSettings<UnifiedApplicationsInGroupSearchSpecification> Search { get; set; }

        /// <summary>
        /// Each property that is set yields one filter, so a specification with nothing set yields
        /// none.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplicationsForGroup>> AsEnumerableFilters()
        {
            if (ProductivityType != null)
            {
                yield return new ProductivityTypeFilter(ProductivityType.Value);
            }

            if (CategoryId != null)
            {
                yield return new CategoryFilter(CategoryId.Value);
            }
            // OnlyNewDetected is ignored unless both dates are set. With OnlyNewDetected true and
            // only ActivityDateFrom given, no detection filter is produced.
            if (OnlyNewDetected != null)
            {
                if (ActivityDateFrom != null)
                {
                    if (ActivityDateTo != null)
                    {
                        yield return new OnlyNewDetectedFilter(OnlyNewDetected.Value, ActivityDateFrom.Value,
                            ActivityDateTo.Value);
                    }
                }
            }

            if (HasCategory != null)
            {
                yield return new HasCategoryFilter(HasCategory.Value);
            }

            if (ApplicationType != null)
            {
                yield return new ApplicationTypeFilter(ApplicationType.Value);
            }

            if (MinTimeOfActivity != null)
            {
                yield return new MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }

            // Any non-null Search yields a PhraseFilter, whether or not its Name has text.
            if (Search != null)
            {
                yield return new PhraseFilter(Search);
            }
        }
    }
}
