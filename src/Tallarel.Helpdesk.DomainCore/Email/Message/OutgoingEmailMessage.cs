/*
 * Mail to be sent adds a single required To recipient and an AutoSubmitted value.
 */
using JetBrains.Annotations;

namespace Tallarel.Helpdesk.DomainCore.Email.Message
{
    public class OutgoingEmailMessage : AEmailMessage
    {
        [NotNull]
        public string To { get; set; }
        
        public AutoSubmitted AutoSubmitted { get; set; }
    }
}
