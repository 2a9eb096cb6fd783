/*
 * Maps a domain UnifiedApplication to the REST Application resource. An injected presenter
 * converts each of the productivity level and the application type, while the id, friendly name
 * and icon flag are copied unchanged.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    public class ApplicationPresenter : IPresenter<UnifiedApplication, Application>
    {
        /// <summary>
        /// These injected converters for the nested type and productivity values must be non-null,
        /// because Present calls them without a check.
        /// </summary>
        private readonly IPresenter<UnifiedApplicationType, ApplicationType> _applicationTypePresenter;
        private readonly IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> _productivityLevelPresenter;

        public ApplicationPresenter(
            IPresenter<DomainModel.ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel> productivityLevelPresenter, 
            IPresenter<UnifiedApplicationType, ApplicationType> applicationTypePresenter)
        {
            _productivityLevelPresenter = productivityLevelPresenter;
            _applicationTypePresenter = applicationTypePresenter;
        }
        
        public Application Present(UnifiedApplication presentable)
        {
            // A null input gives null rather than an empty resource, so
            // ProductivitySuggestionPresenter gets null for a suggestion that has no application.
            if (presentable == null)
                return null;
            // Whatever the injected presenters return for a null Productivity or ApplicationType
            // is passed through unchanged.
            return new Application
            {
                Id = presentable.Id,
                Productivity = _productivityLevelPresenter.Present(presentable.Productivity),
                FriendlyName = presentable.FriendlyName,
                ApplicationType = _applicationTypePresenter.Present(presentable.ApplicationType),
                HasIcon = presentable.HasIcon
            };
        }
    }
}
