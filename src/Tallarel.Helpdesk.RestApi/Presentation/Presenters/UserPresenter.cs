/*
 * Maps a domain user to its REST form field by field, sending the role as its string form; no
 * lookups or other presenters are involved.
 */
using Tallarel.Helpdesk.RestModels.Resources;
using DomainUser = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    public class UserPresenter : IPresenter<DomainUser, User>
    {
        public User Present(DomainUser presentable)
        {
            return new User
            {
                Activated = presentable.Activated,
                Enabled = presentable.Enabled,
                FullName = presentable.FullName,
                Id = presentable.Id,
                UserName = presentable.UserName,
                UserRole = presentable.UserRole.ToString()
            };
        }
    }
}
