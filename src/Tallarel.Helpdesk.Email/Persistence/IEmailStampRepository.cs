/*
 * Stores outgoing and incoming email stamps under Guid keys and reads stamps with filters. It also
 * finds the ticket that matches any of several message ids, and returns a ticket's stamps as a
 * query.
 */
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Email.Persistence
{
    public interface IEmailStampRepository :
        IAddingRepository<Guid, OutgoingEmailStamp>,
        IAddingRepository<Guid, IncomingEmailStamp>,
        IReadingWithFiltersRepository<EmailStamp>
    {
        Ticket GetTicketWithMessageId(IEnumerable<string> messageIds);

        IQueryable<EmailStamp> GetThread(Ticket ticket);
    }
}
