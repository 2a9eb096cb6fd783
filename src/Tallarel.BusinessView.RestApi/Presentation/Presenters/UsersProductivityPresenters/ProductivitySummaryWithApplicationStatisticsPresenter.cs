/*
 * Converts a domain productivity summary into the REST summary with application statistics.
 * Present copies the index and time totals directly, while two private helpers can map application
 * usages, grouped by productivity level in a dictionary, through the injected usage presenter into
 * REST detail lists.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Productivity;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    public class ProductivitySummaryWithApplicationStatisticsPresenter : IPresenter<DomainModel.Productivity.ProductivitySummary, ProductivitySummaryWithApplicationStatistics>
    {
        /// <summary>
        /// Presents each application usage in the per-level lists built by the ConvertActivity
        /// helpers.
        /// </summary>
        private readonly IPresenter<UnifiedApplicationUsage, ApplicationActivityDetailsWithExceptionsGroups> _applicationActivityDetailsPresenter;
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;

        public ProductivitySummaryWithApplicationStatisticsPresenter(IPresenter<UnifiedApplication, Application> applicationPresenter
            , IPresenter<UnifiedApplicationUsage, ApplicationActivityDetailsWithExceptionsGroups> applicationActivityDetailsPresenter)
        {
            _applicationPresenter = applicationPresenter;
            _applicationActivityDetailsPresenter = applicationActivityDetailsPresenter;
        }

        /// <summary>
        /// Only five values are copied, with TotalWorkTime sent as TotalTime and ActivityTime as
        /// WorkTime.
        /// </summary>
        public ProductivitySummaryWithApplicationStatistics Present(DomainModel.Productivity.ProductivitySummary presentable) => new ProductivitySummaryWithApplicationStatistics
        {
            ProductivityIndex = presentable.ProductivityIndex,
            ProductiveTime = presentable.ProductiveTime,
            TotalTime = presentable.TotalWorkTime,
            AwayTime = presentable.AwayTime,
            WorkTime = presentable.ActivityTime
        };

        private List<ApplicationActivityDetailsWithExceptionsGroups> ConvertActivity(
                        Dictionary<DomainModel.ProductivityLevel, List<UnifiedApplicationUsage>> presentable,
                        DomainModel.ProductivityLevel level)
        {
            // A missing dictionary or a level with no entry gives null, not an empty list, so a
            // caller can tell no data for a level apart from an empty usage list.
            if (presentable == null || !presentable.ContainsKey(level))
                return null;
            return ConvertActivity(presentable[level]).ToList();
        }

        /// <summary>
        /// Returns null for a null sequence; otherwise the Select is lazy, so each usage is
        /// presented only when enumerated, which the ToList in the overload above does at once.
        /// </summary>
        private IEnumerable<ApplicationActivityDetailsWithExceptionsGroups> ConvertActivity(IEnumerable<UnifiedApplicationUsage> applicationActivity) =>
            applicationActivity?.Select(_applicationActivityDetailsPresenter.Present);
    }
}
