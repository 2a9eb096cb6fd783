/*
 * Handles NewMessageAdded by passing the message content to the remote notification module. When
 * that content is empty, it first substitutes a translated text giving the attachment count. The
 * repository and translation service are used only in that empty case; otherwise the event's
 * content goes out unchanged.
 */
using System;
using System.Linq;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.Chat.Remote;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;

namespace Tallarel.Helpdesk.Handlers.Messages;

public class NotifyViaCourierOnNewMessageAdded : IHandle<NewMessageAdded>
{
    private readonly INotifyMessageRemoteModule _remoteModule;
    private readonly ITranslationServiceProvider _translationServiceProvider;
    private readonly IPrivateMessageRepository _privateMessageRepository;
    
    public NotifyViaCourierOnNewMessageAdded(
        INotifyMessageRemoteModule remoteModule,
        ITranslationServiceProvider translationServiceProvider,
        IPrivateMessageRepository privateMessageRepository)
    {
        _remoteModule = remoteModule;
        _translationServiceProvider = translationServiceProvider;
        _privateMessageRepository = privateMessageRepository;
    }

    public void Handle(NewMessageAdded domainEvent)
    {
        var content = domainEvent.Content;
        // When the content counts as null or empty HTML per IsNullEmptyHtml, the stored message is
        // loaded by id to check whether it carried attachments instead.
        if (content.IsNullEmptyHtml())
        {
            var message = _privateMessageRepository.Get(domainEvent.Id);
            // Only conversation messages with at least one attachment get the substitute text;
            // other message types, a null result or zero attachments keep the original empty
            // content.
            if (message is ConversationMessage conversationMessage && conversationMessage.Attachments.Count > 0)
            {
                // The translation lookup blocks on Result, and the attachment count is passed as
                // the first format argument of the translated template.
                content = string.Format(_translationServiceProvider.GetTranslationService().GetTranslation("General.Chat.SentAttachments").Result, conversationMessage.Attachments.Count);
            }
        }
        _remoteModule.NotifyNewMessage(domainEvent.Receiver, domainEvent.Sender, domainEvent.Id, domainEvent.MessageType, content);
    }
}
