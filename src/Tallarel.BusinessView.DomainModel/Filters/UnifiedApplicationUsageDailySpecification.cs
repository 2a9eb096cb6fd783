/*
 * Collects the optional criteria of a daily application usage query and turns each one that is set
 * into a filter object for one of five row types: activity summaries, website activity,
 * application activity, group rows and usage rows. Each method is an iterator, so nothing is built
 * until the sequence is enumerated, and each enumeration reads the properties as they are at that
 * moment. A criterion left null produces no filter. The date range becomes direct filters only for
 * website and application activity; for the other row types the dates serve only to feed the
 * new-detection filter.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Applications;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    public class UnifiedApplicationUsageDailySpecification : ISpecification<UnifiedApplicationActivitySummary>
    {
        /// <summary>
        /// ActivityDateTo must also be set for OnlyNewDetected to have any effect.
        /// </summary>
        public DateTime? ActivityDateFrom { get; set; }
        public DateTime? ActivityDateTo { get; set; }

        /// <summary>
        /// Phrase search; null adds no phrase filter.
        /// </summary>
        public TextSearchSettings<UnifiedApplicationUsageDailyFilters.UnifiedApplicationUsageSearchSpecification> Search { get; set; }
        /// <summary>
        /// Null yields no productivity filter.
        /// </summary>
        public ProductivityLevel? ProductivityType { get; set; }
        public Guid? CategoryId { get; set; }
        /// <summary>
        /// Only true has an effect; false and null both add no filter.
        /// </summary>
        public bool? OnlyNewDetected { get; set; }
        /// <summary>
        /// True keeps only categorized rows, false only uncategorized ones, and null leaves both.
        /// </summary>
        public bool? HasCategory { get; set; }
        public UnifiedApplicationType? ApplicationType { get; set; }
        /// <summary>
        /// Minimum Duration, which MinTimeOfActivityFilter applies inclusively; null means no
        /// minimum.
        /// </summary>
        public int? MinTimeOfActivity { get; set; }

        /// <summary>
        /// Yields the filters for activity summaries, with Search first; the dates themselves are
        /// not filtered on here.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplicationActivitySummary>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.PhraseFilter(Search);
            }

            if (ProductivityType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.ProductivityLevelFilter(ProductivityType.Value);
            }

            if (CategoryId != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.CategoryFilter(CategoryId.Value);
            }

            // Skipped unless OnlyNewDetected is true and both dates are set; with only one date,
            // true still yields no filter.
            if (OnlyNewDetected != null && OnlyNewDetected == true && ActivityDateFrom != null && ActivityDateTo != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.OnlyNewDetectedFilter(ActivityDateFrom.Value, ActivityDateTo.Value);
            }

            if (HasCategory != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.HasCategoryFilter(HasCategory.Value);
            }

            if (ApplicationType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.ApplicationTypeFilter(ApplicationType.Value);
            }

            if (MinTimeOfActivity != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }
        }

        /// <summary>
        /// Yields the date bounds for website activity; each bound is yielded on its own, so a
        /// range open at either end is allowed, and with neither date the sequence is empty.
        /// </summary>
        public IEnumerable<IFilter<UserDailyWebsiteActivity>> GetWebsiteActivityFilters()
        {
            if (ActivityDateFrom != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Website.ActivityDateFromFilter(ActivityDateFrom.Value);
            }

            if (ActivityDateTo != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Website.ActivityDateToFilter(ActivityDateTo.Value);
            }
        }

        /// <summary>
        /// Yields the same date bounds as GetWebsiteActivityFilters, built for application activity
        /// rows.
        /// </summary>
        public IEnumerable<IFilter<UserDailyApplicationActivity>> GetApplicationActivityFilters()
        {
            if (ActivityDateFrom != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Application.ActivityDateFromFilter(ActivityDateFrom.Value);
            }

            if (ActivityDateTo != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Application.ActivityDateToFilter(ActivityDateTo.Value);
            }
        }
        /// <summary>
        /// Yields filters for group rows from the Group namespace: the same criteria as
        /// AsEnumerableFilters, but with Search yielded last instead of first.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplicationUsageGroupDaily>> GetUnifiedApplicationUsageGroupDailyFilters()
        {
            if (ProductivityType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.ProductivityLevelFilter(ProductivityType.Value);
            }

            if (CategoryId != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.CategoryFilter(CategoryId.Value);
            }

            if (OnlyNewDetected != null && OnlyNewDetected == true && ActivityDateFrom != null && ActivityDateTo != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.OnlyNewDetectedFilter(ActivityDateFrom.Value, ActivityDateTo.Value);
            }

            if (HasCategory != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.HasCategoryFilter(HasCategory.Value);
            }

            if (ApplicationType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.ApplicationTypeFilter(ApplicationType.Value);
            }

            if (MinTimeOfActivity != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }

            if (Search != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.Group.PhraseFilter(Search);
            }
        }

        /// <summary>
        /// Yields the same criteria, in the same order as the group list, built from the User
        /// namespace for usage rows.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplicationUsage>> GetUnifiedApplicationUsageFilters()
        {
            if (ProductivityType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.ProductivityLevelFilter(ProductivityType.Value);
            }

            if (CategoryId != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.CategoryFilter(CategoryId.Value);
            }

            if (OnlyNewDetected != null && OnlyNewDetected == true && ActivityDateFrom != null && ActivityDateTo != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.OnlyNewDetectedFilter(ActivityDateFrom.Value, ActivityDateTo.Value);
            }

            if (HasCategory != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.HasCategoryFilter(HasCategory.Value);
            }

            if (ApplicationType != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.ApplicationTypeFilter(ApplicationType.Value);
            }

            if (MinTimeOfActivity != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }

            if (Search != null)
            {
                yield return new UnifiedApplicationUsageDailyFilters.User.PhraseFilter(Search);
            }
        }
    }
}
