/*
 * Generic base for private-message presenters. It creates a new TDto and fills in the fields that
 * every private message shares. Subclasses override Present, call this version first, and then set
 * their own fields.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public class PrivateMessagePresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto>
        where TPresentable : DomainModel.Chat.PrivateMessage
        where TDto : RestModels.Resources.Chat.PrivateMessage, new()
    {
        private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public PrivateMessagePresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        /// <summary>
        /// Sets only the id, the creation date and the mapped sender. Any other DTO fields keep
        /// their default values.
        /// </summary>
        public virtual TDto Present(TPresentable presentable)
        {
            var result = new TDto();
            result.Id = presentable.Id;
            result.CreationDate = presentable.CreationDate;
            result.User = _userPresenter.Present(presentable.Sender);
            return result;
        }
    }
}
