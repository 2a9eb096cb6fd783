/*
 * Turns optional query parameters into filters over daily application activity records, yielding
 * one filter for each parameter that is set and skipping the rest. The filters are produced lazily
 * in a fixed order: phrase search, start date, end date, productivity level, category,
 * new-detection and has-category. The result has the filter type that the daily activity
 * repository's filtered Get takes, and that Get applies each filter as a further Where clause, so
 * a record must pass all of them.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationDailySpecification : ISpecification<UserDailyApplicationActivity>
    {
        public DateTime? ActivityDateFrom { get; set; }

        public DateTime? ActivityDateTo { get; set; }

        public Guid? CategoryId { get; set; }

        /// <summary>
        /// Any non-null value yields a filter, so false also restricts the results rather than
        /// being ignored.
        /// </summary>
        public bool? HasCategory { get; set; }

        public bool? OnlyNewDetected { get; set; }

        public ProductivityLevel? ProductivityType { get; set; }

        public TextSearchSettings<ApplicationDailySearchSpecification>? Search { get; set; }

        public IEnumerable<IFilter<UserDailyApplicationActivity>> AsEnumerableFilters()
        {
            if (Search is not null)
            {
                yield return new DailyApplicationFilters.PhraseFilter(Search);
            }

            if (ActivityDateFrom != null)
            {
                yield return new DailyApplicationFilters.ActivityDateFromFilter(ActivityDateFrom.Value);
            }

            if (ActivityDateTo != null)
            {
                yield return new DailyApplicationFilters.ActivityDateToFilter(ActivityDateTo.Value);
            }

            if (ProductivityType != null)
            {
                yield return new DailyApplicationFilters.ProductivityLevelFilter(ProductivityType.Value);
            }

            if (CategoryId != null)
            {
                yield return new DailyApplicationFilters.CategoryFilter(CategoryId);
            }

            // The new-detection filter needs both date bounds; if either is missing, it is left
            // out even when OnlyNewDetected is true.
            if (OnlyNewDetected != null && OnlyNewDetected.Value)
            {
                if (ActivityDateFrom != null && ActivityDateTo != null)
                {
                    yield return new DailyApplicationFilters.OnlyNewDetectedFilter(ActivityDateFrom.Value, ActivityDateTo.Value);
                }
            }

            if (HasCategory != null)
            {
                yield return new DailyApplicationFilters.HasCategoryFilter(HasCategory.Value);
            }
        }
    }
}
