/*
 * Maps a domain record of an application inside a user group to the REST ApplicationInGroup
 * resource. Every field except the exception flag is read from the nested Application object.
 * Productivity level and application type go through the two injected presenters, so their REST
 * shape is set by those presenters. A null input yields null. A non-null input whose Application
 * is null is rejected with an ArgumentException.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using Tallarel.BusinessView.ActivityExceptions;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class ApplicationInGroupPresenter :
        IPresenter<UnifiedApplicationInUserGroup, RestModels.Resources.Groups.ApplicationInGroup>
    {
        private readonly IPresenter<ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel>
            _productivityLevelPresenter;

        private readonly IPresenter<UnifiedApplicationType, RestModels.Resources.Applications.ApplicationType>
            _applicationTypePresenter;

        public ApplicationInGroupPresenter(IPresenter<ProductivityLevel, RestModels.Resources.Applications.ProductivityLevel>
            productivityLevelPresenter, IPresenter<UnifiedApplicationType, RestModels.Resources.Applications.ApplicationType> applicationTypePresenter)
        {
            _productivityLevelPresenter = productivityLevelPresenter;
            _applicationTypePresenter = applicationTypePresenter;
        }

        public RestModels.Resources.Groups.ApplicationInGroup Present(UnifiedApplicationInUserGroup presentable)
        {
            // A null input passes through as null instead of throwing, so optional values can be
            // mapped without a guard at the call site.
            if (presentable == null)
                return null;
            // The check runs before any access to Application, so a missing application becomes a
            // typed ArgumentException with a message rather than a NullReferenceException.
            // Require.IsTrue receives a factory that builds the exception.
            Require.IsTrue<ArgumentException<UnifiedApplicationInUserGroup>>(presentable.Application != null,
                () => new ArgumentException<UnifiedApplicationInUserGroup>("Application can't be null!"));
            // IsException is the only value taken from the wrapper itself; every other field comes
            // from presentable.Application.
            return new RestModels.Resources.Groups.ApplicationInGroup
            {
                Id = presentable.Application.Id,
                Productivity = _productivityLevelPresenter.Present(presentable.Application.Productivity),
                FriendlyName = presentable.Application.FriendlyName,
                ApplicationType = _applicationTypePresenter.Present(presentable.Application.ApplicationType),
                IsException = presentable.IsException,
                HasIcon = presentable.Application.HasIcon
            };
        }
    }
}
