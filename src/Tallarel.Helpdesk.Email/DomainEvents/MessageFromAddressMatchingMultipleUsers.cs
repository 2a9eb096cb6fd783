/*
 * Domain event carrying an incoming message's sender address, subject and content for the case its
 * class name gives, several users sharing that address; the constructor sets each value once and
 * private setters block later changes.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Email.DomainEvents
{
    public class MessageFromAddressMatchingMultipleUsers : IDomainEvent
    {
        public MessageFromAddressMatchingMultipleUsers(string fromEmailAddress, string subject, string content)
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
