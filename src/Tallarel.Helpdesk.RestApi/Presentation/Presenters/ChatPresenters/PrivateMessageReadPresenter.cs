/*
 * Builds the read receipt of a private message, which has exactly one receiver, so the reader list
 * holds at most one user.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using ConversationMessage = Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.ConversationMessage;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class PrivateMessageReadPresenter : IPresenter<ConversationMessage, PrivateMessageRead>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;

        public PrivateMessageReadPresenter(IPresenter<User, RestApiUser> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public PrivateMessageRead Present(ConversationMessage presentable)
        {
            // A read message lists just its receiver. An unread one sets Users to null rather than
            // an empty list, so clients must treat a missing list as not read.
            return new PrivateMessageRead
            {
                Users = presentable.IsRead ? new List<RestApiUser>{ _userPresenter.Present(presentable.Receiver) } : null
            };
        }
    }
}
