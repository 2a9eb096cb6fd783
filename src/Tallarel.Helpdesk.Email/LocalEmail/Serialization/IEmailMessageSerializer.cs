/*
 * Converts an outgoing email message to a string and restores it from that string.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;

namespace Tallarel.Helpdesk.Email.LocalEmail.Serialization
{
    public interface IEmailMessageSerializer
    {
        string Serialize(OutgoingEmailMessage msg);

        OutgoingEmailMessage Deserialize(string serializedOutgoingMessage);
    }
}
