/*
 * Turns a website activity exception into the REST get shape, with the group id and the group
 * name. The name is an empty string when no group is loaded.
 */
using Tallarel.BusinessView.RestModels.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.ActivityExceptions;

public class ActivityExceptionGetPresenterFromWebsite : IPresenter<WebsiteActivityException, ActivityExceptionGet>
{
    public ActivityExceptionGet Present(WebsiteActivityException presentable)
    {
        // A null exception gives a null result rather than an empty REST object.
        if (presentable is null) return null;
        return new ActivityExceptionGet
        {
            Id = presentable.GroupId,
            Name = presentable.Group == null ? string.Empty : presentable.Group.Name
        };
    }
}
