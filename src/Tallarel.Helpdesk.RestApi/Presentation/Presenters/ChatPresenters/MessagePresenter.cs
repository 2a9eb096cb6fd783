/*
 * Turns a conversation message into a REST Message. The generic PrivateMessagePresenter base fills
 * in the id, the creation date and the sender. This class adds the content, the read flag and the
 * ordered attachments.
 */
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.RestModels.Resources.Chat;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.Linq;
using File = Tallarel.Helpdesk.RestModels.Resources.Files.File;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class MessagePresenter : PrivateMessagePresenter<ConversationMessage, Message>
    {
        private readonly IPresenter<DomainModel.Files.File, File> _filePresenter;

        public MessagePresenter(IPresenter<DomainModel.Users.User, User> userPresenter, IPresenter<DomainModel.Files.File, File> filePresenter)
            : base(userPresenter)
        {
            _filePresenter = filePresenter;
        }

        public override Message Present(ConversationMessage presentable)
        {
            // The base call creates the DTO and sets the shared fields, and this method then adds
            // to it.
            var presentation = base.Present(presentable);
            presentation.Content = presentable.Content;
            // Unlike chat room events, the read flag here comes straight from the domain message.
            presentation.IsRead = presentable.IsRead;

            // Uses the same rule as room messages: a missing or unflagged attachment list becomes
            // an empty list sorted by Order.
            var attachments = (presentable.HasAttachments == true ? presentable.Attachments : null) ?? new DomainModel.Files.File[0];
            presentation.Attachments = attachments.OrderBy(f => f.Order).Select(_filePresenter.Present).ToList();

            return presentation;
        }
    }
}
