/*
 * Limits which files an agent can see, based on a ticket filter supplied by the caller. A file
 * passes if it belongs to a non-deleted ticket matched by that filter, either directly or through
 * a comment-added event, or if it is a non-deleted article attachment.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.TicketVisibilityConditions.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
  public class AgentAttachmentsVisibilityLimitationFilter : IFilter<File>
  {
    private readonly IFilter<Ticket>   _ticketFilter;
    private readonly ITicketRepository _ticketRepository;

    public AgentAttachmentsVisibilityLimitationFilter(User currentUser, IFilter<Ticket> ticketFilter, ITicketRepository ticketRepository)
    {
      // Only the Agent role is accepted; any other role throws an exception at construction time.
      if (currentUser.UserRoleHd != UserRoleHd.Agent)
      {
        throw new ArgumentException<AgentAttachmentsVisibilityLimitationFilter>("This limitation filter may be added only for Agent roleHd.");
      }

      _ticketFilter     = ticketFilter;
      _ticketRepository = ticketRepository;
    }

    public Expression<Func<File, bool>> Filter
    {
      get
      {
        // With AllTicketsFilter, every file is allowed and no ticket query is built.
        if (_ticketFilter is AllTicketsFilter)
        {
          return f => true;
        }

        // Collects the distinct ids of tickets that match the caller's filter and are not deleted.
        // These ids are referenced inside the predicate returned below.
        var ticketsIds = _ticketRepository.Get(new[] {_ticketFilter.Filter})
                                          .Where(t => !t.Deleted)
                                          .Select(t => t.Id)
                                          .Distinct();

        // Because && binds tighter than ||, these are three independent alternatives. Article
        // attachments pass whenever they are not deleted, whatever the ticket filter says.
        return f => f.Ticket != null && ticketsIds.Any(t => t == f.Ticket.Id)
                    || f.TicketCommentAddedEvent != null && ticketsIds.Any(t => t == f.TicketCommentAddedEvent.Ticket.Id)
                    || f.ArticleAttachment         != null && f.ArticleAttachment.Deleted == false;
      }
    }
  }
}
