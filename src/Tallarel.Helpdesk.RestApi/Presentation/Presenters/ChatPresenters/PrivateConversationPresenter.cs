/*
 * Presents a private conversation between two users. The base presenter fills last event date and
 * active flag. This class then adds the unread flag and the other participant, mapped through the
 * user presenter.
 */
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public class PrivateConversationPresenter : LastConversationPresenter<Application.Chat.PrivateConversation, RestModels.Resources.Chat.PrivateConversation>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;

        public PrivateConversationPresenter(IPresenter<User, RestApiUser> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public override RestModels.Resources.Chat.PrivateConversation Present(Application.Chat.PrivateConversation presentable)
        {
            // Base.Present must run first, because it creates the resource instance that this
            // method then extends.
            var presentedConversation = base.Present(presentable);
            presentedConversation.HasUnreadMessages = presentable.HasUnreadMessages;
            presentedConversation.Interlocutor = _userPresenter.Present(presentable.Interlocutor);
            return presentedConversation;
        }
    }
}
