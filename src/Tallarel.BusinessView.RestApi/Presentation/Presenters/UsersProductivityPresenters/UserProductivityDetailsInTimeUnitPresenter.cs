/*
 * Converts one time unit of a user's productivity details into its REST form, copying the unit's
 * start and time totals and turning each application usage into a REST activity record through the
 * injected presenter, longest duration first.
 */
using Tallarel.BusinessView.RestModels.Resources.Productivity;
using System.Linq;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    public class UserProductivityDetailsInTimeUnitPresenter
        : IPresenter<DomainModel.Productivity.UserProductivityDetailsInTimeUnit, RestModels.Resources.Productivity.UserProductivityDetailsInTimeUnit>
    {
        /// <summary>
        /// Maps each domain application usage in the unit to the REST activity record.
        /// </summary>
        private readonly IPresenter<DomainModel.UnifiedApplicationUsage, ApplicationActivityDetails> _applicationActivityDetailsPresenter;

        public UserProductivityDetailsInTimeUnitPresenter
            (
                IPresenter<DomainModel.UnifiedApplicationUsage, ApplicationActivityDetails> applicationActivityDetailsPresenter
            )
        {
            _applicationActivityDetailsPresenter = applicationActivityDetailsPresenter;
        }

        /// <summary>
        /// ApplicationActivityDetails is never null in the result, because a null or empty source
        /// becomes an empty list. Otherwise usages are sorted by Duration descending before
        /// presenting, so durations 5, 20 and 10 come out as 20, 10, 5; OrderByDescending is
        /// stable, so equal durations keep their source order. The domain UnproductiveTime feeds
        /// UnProductiveTime.
        /// </summary>
        public RestModels.Resources.Productivity.UserProductivityDetailsInTimeUnit Present(DomainModel.Productivity.UserProductivityDetailsInTimeUnit presentable) => new RestModels.Resources.Productivity.UserProductivityDetailsInTimeUnit
        {
            StartOfUnit = presentable.StartOfUnit,
            TotalTime = presentable.TotalWorkTime,
            AwayTime = presentable.AwayTime,
            ProductiveTime = presentable.ProductiveTime,
            ProductivityIndex = presentable.ProductivityIndex,
            NeutralTime = presentable.NeutralTime,
            UnProductiveTime = presentable.UnproductiveTime,
            ApplicationActivityDetails = presentable.ApplicationActivityDetails != null && presentable.ApplicationActivityDetails.Any()
                                        ? presentable.ApplicationActivityDetails
                                                        .OrderByDescending(applicationActivity => applicationActivity.Duration)
                                                            .Select(applicationActivity => _applicationActivityDetailsPresenter.Present(applicationActivity))
                                                            .ToList()
                                        : new System.Collections.Generic.List<ApplicationActivityDetails>()
        };
    }
}
