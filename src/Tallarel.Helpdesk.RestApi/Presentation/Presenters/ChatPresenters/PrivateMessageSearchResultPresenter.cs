/*
 * Turns a private message into a search result, choosing the result type from the message's
 * MessageType string. Plain messages carry their content and file transfers carry their file name.
 * Both results share the id as text, the creation date and the presented sender.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestApiUser = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{

    public sealed class PrivateMessageSearchResultPresenter : IPresenter<PrivateMessage, PrivateMessageSimpleSearchResult>
    {
        private readonly IPresenter<User, RestApiUser> _userPresenter;

        public PrivateMessageSearchResultPresenter(IPresenter<User, RestApiUser> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public PrivateMessageSimpleSearchResult Present(PrivateMessage presentable)
        {
            // The sender is presented before the type is checked, so it is mapped even for a type
            // that then throws.
            var sender = _userPresenter.Present(presentable.Sender);
            switch (presentable.MessageType)
            {
                case "Message":
                    // Casting through object makes this a plain runtime type check; if MessageType
                    // does not match the instance's actual type, an InvalidCastException is
                    // thrown.
                    return new ConversationMessageSimpleSearchResult
                    {
                        Id = presentable.Id.ToString(),
                        Content = ((DomainModel.Chat.PrivateMessages.ConversationMessage)(object)presentable).Content,
                        CreationDate = presentable.CreationDate,
                        User = sender
                    };
                case "FileTransferMessage":
                    return new FileTransferSimpleSearchResult
                    {
                        Id = presentable.Id.ToString(),
                        FileName = ((DomainModel.Chat.PrivateMessages.FileTransferMessage)(object)presentable).FileName,
                        CreationDate = presentable.CreationDate,
                        User = sender
                    };
                default:
                    // Any other MessageType string, null included, ends in an ArgumentException
                    // naming that type.
                    throw new ArgumentException<PrivateMessage>($"Private message type not supported: {presentable.MessageType}");
            }
        }
    }
}
