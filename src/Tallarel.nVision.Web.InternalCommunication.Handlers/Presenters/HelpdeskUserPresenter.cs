/*
 * Maps a helpdesk user to the shared user response model, copying id, name fields, the deleted
 * flag and additional e-mails as an array.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class HelpdeskUserPresenter : IHandlePresenter<User, UserModel>
    {
        public UserModel Present(User presentable)
        {
            // A null user yields null rather than an empty model, so a lookup result can be passed
            // straight in, and callers must then handle a null model.
            return presentable == null ? null : new UserModel
            {
                Id = presentable.Id,
                Deleted = presentable.Deleted,
                FullName = presentable.FullName,
                Email = presentable.Email,
                Emails = presentable.ListAdditionalEmails().ToArray(),
                UserName = presentable.UserName,
            };
        }
    }
}
