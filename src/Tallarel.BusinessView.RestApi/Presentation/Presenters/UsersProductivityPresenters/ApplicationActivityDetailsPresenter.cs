/*
 * Builds the REST view of one application usage: the application goes through the injected
 * application presenter, while the exception flag and duration are copied.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Productivity;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    public class ApplicationActivityDetailsPresenter : IPresenter<UnifiedApplicationUsage, ApplicationActivityDetails>
    {
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;

        public ApplicationActivityDetailsPresenter(IPresenter<UnifiedApplication, Application> applicationPresenter)
        {
            _applicationPresenter = applicationPresenter;
        }

        /// <summary>
        /// A usage with no application yields a response whose Application is null rather than
        /// calling the inner presenter with null; Duration is published under the name Time.
        /// </summary>
        public ApplicationActivityDetails Present(UnifiedApplicationUsage presentable) => new ApplicationActivityDetails
        {
            Application = presentable.Application != null ? _applicationPresenter.Present(presentable.Application) : null,
            IsException = presentable.IsException,
            Time = presentable.Duration
        };
    }
}
