/*
 * Domain event carrying the sender address, subject and content of a message from a sender the
 * class name calls unknown; the constructor fills all three and private setters stop later edits.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Email.DomainEvents
{
    public class MessageFromUnknownUser : IDomainEvent
    {
        public MessageFromUnknownUser(string fromEmailAddress, string subject, string content)
        {
            FromEmailAddress = fromEmailAddress;
            Subject = subject;
            Content = content;
        }

        public string Content { get; private set; }
        public string FromEmailAddress { get; private set; }
        public string Subject { get; private set; }
    }
}
