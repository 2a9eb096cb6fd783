/*
 * Links an incoming email to stored email stamps through its threading headers. Lookups try each
 * In-Reply-To id in header order, then the References ids from last to first, then the message's
 * own id, and stop at the first hit. One path returns the ticket of the newest ticket stamp with a
 * matching message id. A parallel path reports whether the message points at stamps of four other
 * kinds. A third check tells whether the message was already stored as an incoming ticket stamp.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.HelpDesk.Domain.Extensions.Utils.Email
{
    public static class EmailStampDbContextExtensions
    {
        private static bool ReferencesOtherEmailStamp(this IEmailDbContext emailDbContext, string messageId)
        {
            // Only error, user, service-level-agreement and absence stamps count. A ticket stamp
            // with the same message id does not match here.
            return emailDbContext.EmailStamps.Where(s => s is ErrorEmailStamp
                       || s is UserEmailStamp
                       || s is ServiceLevelAgreementEmailStamp
                       || s is AbsenceEmailStamp)
                   .Any(s => s.MessageId == messageId);
        }

        private static Ticket GetReferencedTicket(this IEmailDbContext emailDbContext, string messageId)
        {
            // A null or empty id returns null without querying.
            if (string.IsNullOrEmpty(messageId))
            {
                return null;
            }

            // When several ticket stamps share the id, the most recently created one wins.
            var ticketEmailStamp = emailDbContext.EmailStamps.OfType<TicketEmailStamp>()
                .Where(s => s.MessageId == messageId).OrderByDescending(s => s.CreationDate).FirstOrDefault();
            if (ticketEmailStamp == null)
            {
                return null;
            }

            return ticketEmailStamp.Ticket;
        }

        public static Ticket GetReferencedTicket(this IEmailDbContext emailDbContext, IncomingEmailMessage message)
        {
            // Whitespace-only entries are dropped and a missing list counts as empty. The first
            // In-Reply-To id that resolves to a ticket is returned.
            foreach (var inReplyTo in message.InReplyTo?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList() ??
                                      Enumerable.Empty<string>())
            {
                var ticket = emailDbContext.GetReferencedTicket(inReplyTo);
                if (ticket != null)
                {
                    return ticket;
                }
            }

            // References are walked from last to first. With ids A, B, C the lookup tries C, then
            // B, then A.
            foreach (var reference in message.References?.Where(x => !string.IsNullOrWhiteSpace(x)).Reverse()
                                          .ToList() ??
                                      Enumerable.Empty<string>())
            {
                var ticket = emailDbContext.GetReferencedTicket(reference);
                if (ticket != null)
                {
                    return ticket;
                }
            }

            // Reached only when no header id resolved. The result is null if this lookup also
            // fails.
            if (!string.IsNullOrEmpty(message.MessageId))
            {
                return emailDbContext.GetReferencedTicket(message.MessageId);
            }

            return null;
        }

        /// <summary>
        /// Uses the same order as GetReferencedTicket. It returns true as soon as any header id
        /// matches one of the four other stamp kinds.
        /// </summary>
        public static bool ReferencesOtherOutgoingEmailStamps(this IEmailDbContext emailDbContext, IncomingEmailMessage message)
        {
            foreach (var inReplyTo in message.InReplyTo?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList() ??
                                      Enumerable.Empty<string>())
            {
                if (emailDbContext.ReferencesOtherEmailStamp(inReplyTo))
                {
                    return true;
                }
            }

            foreach (var reference in message.References?.Where(x => !string.IsNullOrWhiteSpace(x)).Reverse()
                                          .ToList() ??
                                      Enumerable.Empty<string>())
            {
                if (emailDbContext.ReferencesOtherEmailStamp(reference))
                {
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(message.MessageId))
            {
                return emailDbContext.ReferencesOtherEmailStamp(message.MessageId);
            }

            return false;
        }

        /// <summary>
        /// False for a blank message id, without querying. Otherwise true when an incoming ticket
        /// stamp already carries this message id.
        /// </summary>
        public static bool IsAlreadyProcessed(this IEmailDbContext emailDbContext, IncomingEmailMessage message)
        {
            return !string.IsNullOrWhiteSpace(message.MessageId) &&
                   emailDbContext.EmailStamps.OfType<TicketEmailStamp>().Any(x =>
                       x.MessageId == message.MessageId && x.Direction == EmailStampDirection.Incoming);
        }
    }
}
