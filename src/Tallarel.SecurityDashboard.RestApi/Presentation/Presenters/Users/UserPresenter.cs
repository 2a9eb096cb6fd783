/*
 * Maps a domain user to the REST user and returns null for a null input.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.SecurityDashboard.RestApi.Presentation.Presenters.Users
{
    public class UserPresenter : IPresenter<User, RestModels.Users.User>
    {
        public RestModels.Users.User Present(User presentable)
        {
            if (presentable == null)
            {
                return null;
            }
            // UserRoleSd is sent as its ToString text, and Deleted is true when the user is either
            // deleted or merged, so a merged account looks deleted to clients.
            return new RestModels.Users.User
            {
                Activated = presentable.Activated,
                Enabled = presentable.Enabled,
                FullName = presentable.FullName,
                Id = presentable.Id,
                UserName = presentable.UserName,
                UserRole = presentable.UserRoleSd.ToString(),
                Deleted = presentable.Deleted || presentable.Merged
            };
        }
    }
}
