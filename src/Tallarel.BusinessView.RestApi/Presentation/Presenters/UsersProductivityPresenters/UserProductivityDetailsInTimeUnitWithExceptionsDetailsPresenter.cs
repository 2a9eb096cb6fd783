/*
 * Builds the REST view of one time unit of a user's productivity, copying its time totals and
 * index directly and turning each application usage into a detail entry through the injected
 * presenter, listed from longest to shortest usage.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.RestModels.Resources.Productivity;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using UserProductivityDetailsInTimeUnit = Tallarel.BusinessView.DomainModel.Productivity.UserProductivityDetailsInTimeUnit;
    /// <summary>
    /// Maps one time unit of a user's productivity together with the per-application breakdown that
    /// carries exception groups.
    /// </summary>
    public class UserProductivityDetailsInTimeUnitWithExceptionsDetailsPresenter :
        IPresenter<UserProductivityDetailsInTimeUnit, UserProductivityDetailsInTimeUnitWithExceptionsDetails>
    {
        /// <summary>
        /// Presenter applied once to each application usage of the time unit; it decides how
        /// exception groups appear in each entry.
        /// </summary>
        private readonly IPresenter<DomainModel.UnifiedApplicationUsage, ApplicationActivityDetailsWithExceptionsGroups> _applicationActivityDetailsPresenter;

        /// <summary>
        /// Only the per-application presenter is injected, because the time totals need no
        /// translation.
        /// </summary>
        public UserProductivityDetailsInTimeUnitWithExceptionsDetailsPresenter(
            IPresenter<DomainModel.UnifiedApplicationUsage, ApplicationActivityDetailsWithExceptionsGroups>
                applicationActivityDetailsPresenter)
        {
            _applicationActivityDetailsPresenter = applicationActivityDetailsPresenter;
        }

        /// <summary>
        /// The domain field TotalWorkTime is exposed as TotalTime, and UnproductiveTime is exposed
        /// as UnProductiveTime.
        /// </summary>
        public UserProductivityDetailsInTimeUnitWithExceptionsDetails Present(UserProductivityDetailsInTimeUnit presentable)
        {
            // The input is read without a null check. A null or empty ApplicationActivityDetails
            // gives an empty list rather than null. Otherwise usages are sorted by Duration,
            // highest first, before presenting, so durations 5, 20 and 10 come out in the order
            // 20, 10, 5.
            return new UserProductivityDetailsInTimeUnitWithExceptionsDetails
            {
                StartOfUnit = presentable.StartOfUnit,
                TotalTime = presentable.TotalWorkTime,
                AwayTime = presentable.AwayTime,
                ProductiveTime = presentable.ProductiveTime,
                UnProductiveTime = presentable.UnproductiveTime,
                NeutralTime = presentable.NeutralTime,
                ProductivityIndex = presentable.ProductivityIndex,

                ApplicationActivityDetails = (presentable.ApplicationActivityDetails != null) && presentable.ApplicationActivityDetails.Any()
                    ? presentable.ApplicationActivityDetails.OrderByDescending(applicationActivity => applicationActivity.Duration)
                    .Select(applicationActivity => _applicationActivityDetailsPresenter.Present(applicationActivity)).ToList()
                    : new()
            };
        }
    }
}
