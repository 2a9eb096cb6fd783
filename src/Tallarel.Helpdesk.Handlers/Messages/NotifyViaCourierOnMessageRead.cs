/*
 * Forwards each MessageRead domain event to the remote notification module with only the reading
 * user's id and the message id; the event origin is not passed on.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Remote;

namespace Tallarel.Helpdesk.Handlers.Messages;

public class NotifyViaCourierOnMessageRead: IHandle<MessageRead>
{
    private readonly INotifyMessageRemoteModule _remoteModule;
    public NotifyViaCourierOnMessageRead(INotifyMessageRemoteModule remoteModule)
    {
        _remoteModule = remoteModule;
    }
    
    public void Handle(MessageRead domainEvent)
    {
        _remoteModule.NotifyMessageRead(domainEvent.UserId, domainEvent.MessageId);
    }
}
