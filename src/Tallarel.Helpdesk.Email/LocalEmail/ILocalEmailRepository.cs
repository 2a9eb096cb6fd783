/*
 * A local message store that also acts as a sender, and dequeues messages using a caller-supplied
 * save callback.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using System;

namespace Tallarel.Helpdesk.Email.LocalEmail
{
    public interface ILocalEmailRepository : IEmailSender
    {
        OutgoingEmailMessage DequeueMessage(Action saveChanges);
    }
}
