/*
 * Passes each message to the repository's Add in enumeration order, all with the same metadata
 * object; an empty sequence adds nothing.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using System.Collections.Generic;

namespace Tallarel.Core.Domain.Interface.Utils.Email {
    public static class EmailSenderExtensions {
        public static void Send(
            this IEmailRepository sender,
            IEnumerable<OutgoingEmailMessage> messages,
            OutgoingEmailMessageMetadata metadata
        ) {
            foreach (var message in messages) {
                sender.Add(message, metadata);
            }
        }
    }
}
