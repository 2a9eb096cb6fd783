/*
 * Maps a domain user group to its REST counterpart by copying Id, Name and Description.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Users
{
    public class UserGroupPresenter : IPresenter<UserGroup, RestModels.Users.UserGroup>
    {
        public RestModels.Users.UserGroup Present(UserGroup presentable)
        {
            // A null group yields null rather than an empty model, so callers can present an
            // optional group directly.
            if (presentable == null)
            {
                return null;
            }
            return new RestModels.Users.UserGroup
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Description = presentable.Description
            };
        }
    }
}
