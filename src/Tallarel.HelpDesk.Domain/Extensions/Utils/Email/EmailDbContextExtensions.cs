/*
 * Email-context queries. One builds a stats model from the local message count. Two thread lookups
 * return the message ids of earlier outgoing stamps sent to one receiver, for either an absence or
 * a ticket. Each lookup filters by stamp subtype, direction, subject id and recipient. It then
 * orders the results oldest first and materializes them as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.HelpDesk.Domain.Extensions.Utils.Email
{
    public class EmailStatsModel
    {
        public int Unsent { get; set; }
    }

    public static class EmailDbContextExtensions
    {
        public static EmailStatsModel GetEmailStats(this Interface.Utils.Emails.IEmailDbContext ctx)
        {
            // Unsent counts every row in LocalMessages, with no status filter.
            return new EmailStatsModel
            {
                Unsent = ctx.LocalMessages.Count()
            };
        }

        public static IEnumerable<string> GetAbsenceThread(this Interface.Utils.Emails.IEmailDbContext ctx,
            Guid absenceId, User receiver)
        {
            // ToList runs the query here, so the caller gets a finished list of ids ordered by
            // creation date.
            return ctx.EmailStamps.OfType<AbsenceEmailStamp>()
                .Where(s => s.Direction == EmailStampDirection.Outgoing)
                .Where(s => s.AbsenceId == absenceId)
                .Where(s => s.To.Id == receiver.Id)
                .OrderBy(s => s.CreationDate)
                .Select(s => s.MessageId)
                .ToList();
        }

        public static IEnumerable<string> GetTicketThread(this Interface.Utils.Emails.IEmailDbContext ctx,
            Guid ticketId, User receiver)
        {
            // Same shape as the absence lookup, but the ticket is reached through the stamp's
            // ticket event.
            return ctx.EmailStamps.OfType<TicketEmailStamp>()
                .Where(s => s.Direction == EmailStampDirection.Outgoing)
                .Where(s => s.TicketEvent.Ticket.Id == ticketId)
                .Where(s => s.To.Id == receiver.Id)
                .OrderBy(s => s.CreationDate)
                .Select(s => s.MessageId)
                .ToList();
        }
    }
}
