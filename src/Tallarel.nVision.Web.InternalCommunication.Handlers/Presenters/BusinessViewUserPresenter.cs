/*
 * Copies a business-view user's id, name fields, deleted flag and additional e-mail addresses into
 * the shared user response model, materialising the addresses as an array.
 */
using System.Linq;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public class BusinessViewUserPresenter : IHandlePresenter<User, UserModel>
    {
        /// <summary>
        /// There is no null check here, so the caller must pass a user; a null argument throws on
        /// the first property read.
        /// </summary>
        public UserModel Present(User presentable)
        {
            return new UserModel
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
