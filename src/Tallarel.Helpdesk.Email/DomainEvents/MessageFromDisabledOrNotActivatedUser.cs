/*
 * Domain event carrying a message's subject and content together with the integer id of the
 * sender's user account, not an address; every value is set once in the constructor and private
 * setters keep it fixed.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Email.DomainEvents
{
    public class MessageFromDisabledOrNotActivatedUser : IDomainEvent
    {
        public MessageFromDisabledOrNotActivatedUser(int disabledOrNotActivatedUserId, string subject, string content)
        {
            DisabledOrNotActivatedUserId = disabledOrNotActivatedUserId;
            Subject = subject;
            Content = content;
        }

        public string Content { get; private set; }
        public int DisabledOrNotActivatedUserId { get; private set; }
        public string Subject { get; private set; }
    }
}
