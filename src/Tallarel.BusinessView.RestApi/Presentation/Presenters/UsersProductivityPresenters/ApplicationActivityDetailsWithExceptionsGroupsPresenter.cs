/*
 * Turns one domain application usage into the REST type with exception groups, filling the
 * application through the injected application presenter and copying the exception flag and
 * duration.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Productivity;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    public class ApplicationActivityDetailsWithExceptionsGroupsPresenter
        : IPresenter<UnifiedApplicationUsage, ApplicationActivityDetailsWithExceptionsGroups>
    {
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;

        public ApplicationActivityDetailsWithExceptionsGroupsPresenter(IPresenter<UnifiedApplication, Application> applicationPresenter)
        {
            _applicationPresenter = applicationPresenter;
        }

        /// <summary>
        /// Sets the same three values as ApplicationActivityDetailsPresenter does; a null
        /// Application is kept null without reaching the inner presenter, and Duration becomes
        /// Time.
        /// </summary>
        public ApplicationActivityDetailsWithExceptionsGroups Present(UnifiedApplicationUsage presentable) => new ApplicationActivityDetailsWithExceptionsGroups
        {
            Application = presentable.Application != null ? _applicationPresenter.Present(presentable.Application) : null,
            IsException = presentable.IsException,
            Time = presentable.Duration
        };
    }
}
