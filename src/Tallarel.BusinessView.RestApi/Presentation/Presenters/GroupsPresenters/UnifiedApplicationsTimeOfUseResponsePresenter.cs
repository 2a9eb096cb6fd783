/*
 * Builds the REST response that gives an application's total time of use together with its
 * per-user usages. The id, name, type and productivity are read from presentable.Application, with
 * type and productivity converted by injected presenters. TotalTime is copied as is. Usages are
 * produced by running each entry of UsersWithException through the per-user presenter.
 */
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class UnifiedApplicationsTimeOfUseResponsePresenter : IPresenter<UnifiedApplicationsTimeOfUseResponse, UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse>
    {
        /// <summary>
        /// Converts each element of UsersWithException into one entry of Usages.
        /// </summary>
        private readonly IPresenter<UnifiedApplicationsTimeOfUseUser, UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseUser> _timeOfUseUserPresenter;

        private readonly IPresenter<DomainModel.UnifiedApplicationType, RestModels.Resources.Applications.ApplicationType> _applicationTypePresenter;

        private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;

        public UnifiedApplicationsTimeOfUseResponsePresenter(
            IPresenter<UnifiedApplicationsTimeOfUseUser,
                UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseUser> timeOfUseUserPresenter,
            IPresenter<DomainModel.UnifiedApplicationType, RestModels.Resources.Applications.ApplicationType> applicationTypePresenter,
            IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter)
        {
            _timeOfUseUserPresenter = timeOfUseUserPresenter;
            _applicationTypePresenter = applicationTypePresenter;
            _productivityLevelPresenter = productivityLevelPresenter;
        }

        /// <summary>
        /// Both Application and UsersWithException must be non-null, because both are dereferenced
        /// without a check.
        /// </summary>
        public UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse Present(UnifiedApplicationsTimeOfUseResponse presentable)
        {
            // ToList materialises the usages, so the response holds a finished list and not a
            // deferred query that would run the user presenter again on every enumeration. An
            // empty UsersWithException gives an empty Usages list, not null. Only users listed in
            // UsersWithException appear in Usages.
            return new UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse()
            {
                Id = presentable.Application.Id,
                ApplicationType = _applicationTypePresenter.Present(presentable.Application.ApplicationType),
                FriendlyName = presentable.Application.FriendlyName,
                TotalTime = presentable.TotalTime,
                Usages = presentable.UsersWithException.Select(x => _timeOfUseUserPresenter.Present(x)).ToList(),
                Productivity = _productivityLevelPresenter.Present(presentable.Application.Productivity),
            };
        }
    }
}
