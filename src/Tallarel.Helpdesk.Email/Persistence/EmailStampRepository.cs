/*
 * Records email stamps against ticket events and answers three kinds of query over them: which
 * ticket a set of message ids belongs to, all stamps of one ticket, and a filtered list in
 * creation order. Both public Add overloads check their direction-specific field and then go
 * through one private Add, which also requires a ticket event. Queries come back as IQueryable and
 * run only when enumerated. Adding only stages the stamp in the set, and nothing in this class
 * saves changes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Email.Persistence
{
    internal class EmailStampRepository: IEmailStampRepository
    {
        private readonly IDbSet<EmailStamp> _emailStamps;

        public EmailStampRepository( IEmailContext ctx )
        {
            _emailStamps = ctx.EmailStamps;
        }

        public Ticket GetTicketWithMessageId( IEnumerable<string> messageIds )
        {
            // A null list short-circuits to no ticket instead of building a query.
            if (messageIds == null)
                return null;

            // Distinct collapses several stamps of the same ticket into one row. SingleOrDefault
            // then gives null when no id matches, and throws when the matched ids span two or more
            // different tickets.
            var ticket = _emailStamps.Where(s => messageIds.Contains(s.MessageId)).Select(s => s.TicketEvent.Ticket).Distinct().SingleOrDefault();

            return ticket;
        }

        public IQueryable<EmailStamp> GetThread ( Ticket ticket )
        {
            Require.NotEmpty( ticket, () => new ArgumentException<Ticket>( "Ticket not set" ) );

            // Only the ticket id is compared, so a detached ticket instance with the right id
            // still matches.
            var thread = _emailStamps.Where( s => s.TicketEvent.Ticket.Id == ticket.Id );

            return thread;
        }



        public void Add ( IncomingEmailStamp emailStamp )
        {
            Require.NotEmpty(emailStamp.From, () => new ArgumentException<User>("'From' cannot be empty"));

            // The cast makes the call bind to the private overload rather than recurse, so it adds
            // the TicketEvent check.
            Add((EmailStamp) emailStamp);
        }

        public void Add ( OutgoingEmailStamp emailStamp )
        {
            Require.NotEmpty(emailStamp.To, () => new ArgumentException<User>("'To' cannot be empty"));

            Add((EmailStamp) emailStamp);
        }

        private void Add ( EmailStamp emailStamp)
        {
            Require.NotEmpty(emailStamp.TicketEvent, () => new ArgumentException<TicketEvent>("TicketEvent cannot be empty"));

            _emailStamps.Add(emailStamp);
        }

        public IOrderedQueryable<EmailStamp> Get ( IEnumerable<IFilter<EmailStamp>> filters )
        {
            // Each filter adds another Where, so the filters combine as AND. An empty filter list
            // returns every stamp.
            var filtered = filters.Aggregate(_emailStamps.AsQueryable(), (stamps, filter) => stamps.Where(filter.Filter));

            // Oldest stamp first.
            var ordered = filtered.OrderBy(s => s.CreationDate);

            return ordered;
        }
    }
}
