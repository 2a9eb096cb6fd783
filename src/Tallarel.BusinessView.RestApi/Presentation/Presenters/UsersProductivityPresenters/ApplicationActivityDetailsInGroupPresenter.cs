/*
 * Builds the REST view of one application's usage within a group, handing the application itself
 * to an injected application presenter and copying the usage's exception flags and duration.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Productivity;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersProductivityPresenters
{
    using Application = Tallarel.BusinessView.RestModels.Resources.Applications.Application;
    public class ApplicationActivityDetailsInGroupPresenter
        : IPresenter<UnifiedApplicationUsageInGroup, ApplicationActivityDetailsInGroup>
    {
        private readonly IPresenter<UnifiedApplication, Application> _applicationPresenter;

        public ApplicationActivityDetailsInGroupPresenter(IPresenter<UnifiedApplication, Application> applicationPresenter)
        {
            _applicationPresenter = applicationPresenter;
        }

        /// <summary>
        /// A null Application stays null instead of reaching the inner presenter; Duration is
        /// exposed as Time and IsExceptionByOtherUsers as IsExceptionByOtherMembers, so renaming
        /// either side means updating this mapping.
        /// </summary>
        public ApplicationActivityDetailsInGroup Present(UnifiedApplicationUsageInGroup presentable) => new ApplicationActivityDetailsInGroup
        {
            Application = presentable.Application != null ? _applicationPresenter.Present(presentable.Application) : null,
            IsException = presentable.IsException,
            Time = presentable.Duration,
            IsExceptionByOtherMembers = presentable.IsExceptionByOtherUsers,
            IsExceptionInGroup = presentable.IsExceptionInGroup
        };
    }
}
