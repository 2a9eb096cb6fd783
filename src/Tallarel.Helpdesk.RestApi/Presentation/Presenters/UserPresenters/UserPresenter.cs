/*
 * Presents a user in its basic REST form by delegating entirely to the ToRest extension.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using User = Tallarel.Helpdesk.DomainModel.Users.User;
using User_REST = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    [ExcludeFromCodeCoverage]
    public class UserPresenter : IPresenter<User, User_REST>
    {
        public User_REST Present(User presentable)
        {
            return presentable.ToRest();
        }
    }
}
