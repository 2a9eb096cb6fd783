/*
 * Validates an outgoing email and passes it to a remote module for delivery, turning a failed send
 * into an exception; an extension method sends a sequence of messages one after another through
 * any IEmailSender.
 */
namespace Tallarel.Helpdesk.Email
{
    using System;
    using System.Collections.Generic;

    using Tallarel.Conditionals;
    using Tallarel.Helpdesk.DomainCore.Email;
    using Tallarel.Helpdesk.DomainCore.Email.Message;
    using Tallarel.Helpdesk.Email.Remote;
    using Tallarel.Helpdesk.Exceptions;
    using Tallarel.Helpdesk.Users.Results;

    public class EmailSender : IEmailSender
    {
        private readonly IEmailSenderRemoteModule _remote;

        public EmailSender(IEmailSenderRemoteModule remote)
        {
            _remote = remote;
        }

        public void Send(OutgoingEmailMessage message)
        {
            // All four fields are checked before the remote call, so a message missing any of them
            // is rejected without being sent.
            Require.NotEmpty(
                message.To, () => new ArgumentNullException<string>(nameof(message.To)));
            Require.NotEmpty(
                message.Subject, () => new ArgumentNullException<string>(nameof(message.Subject)));
            Require.NotEmpty(
                message.Content, () => new ArgumentNullException<string>(nameof(message.Content)));
            Require.NotEmpty(
                message.MessageId, () => new ArgumentNullException<string>(nameof(message.MessageId)));

            // The send result goes to ThrowIfError with MapError as the mapping from a SendError
            // to a plain Exception whose text includes the error.
            _remote.Send(message).ThrowIfError(this.MapError);
        }

        private Exception MapError(SendError error)
        {
            return new Exception("Cannot send email : + " + error);
        }
    }

    /// <summary>
    /// Extension methods for IEmailSender.
    /// </summary>
    public static class EmailSenderExtensions
    {
        /// <summary>
        /// Sends all messages.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="messages">The messages.</param>
        public static void Send(this IEmailSender sender, IEnumerable<OutgoingEmailMessage> messages)
        {
            // Messages are sent in order; an exception from one send ends the loop and leaves the
            // rest unsent, and an empty sequence sends nothing.
            foreach (var message in messages)
            {
                sender.Send(message);
            }
        }
    }
}
