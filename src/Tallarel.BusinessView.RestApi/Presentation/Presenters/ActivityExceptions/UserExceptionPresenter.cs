/*
 * Builds the REST view of a user's exceptions for one unified application. The application goes
 * through the injected application presenter, and each group is converted with its ToRest
 * extension, in the source order.
 */
using System.Linq;
using Tallarel.BusinessView.Application.ActivityExceptions;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.ActivityExceptions;

public class UserExceptionPresenter : IPresenter<UserUnifiedApplicationExceptions, RestModels.Resources.ActivityExceptions.UserApplicationException>
{
    private readonly IPresenter<UnifiedApplication, RestModels.Resources.Applications.Application> _applicationPresenter;

    public UserExceptionPresenter(IPresenter<UnifiedApplication, RestModels.Resources.Applications.Application> applicationPresenter)
    {
        _applicationPresenter = applicationPresenter;
    }


    /// <summary>
    /// Application and Groups are read without null checks, so Groups must be non-null. An empty
    /// Groups sequence yields an empty list, not null.
    /// </summary>
    public RestModels.Resources.ActivityExceptions.UserApplicationException Present(UserUnifiedApplicationExceptions presentable)
    {
        return new RestModels.Resources.ActivityExceptions.UserApplicationException
        {
            Application = _applicationPresenter.Present(presentable.Application),
            Groups = presentable.Groups.Select(g => g.ToRest()).ToList()
        };
    }
}
