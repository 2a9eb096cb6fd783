/*
 * Limits which files an end user can see. A file passes if it belongs to a non-deleted ticket
 * matched by the supplied ticket filter, either directly or through a comment-added event, or if
 * it is an attachment of a published article.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Articles.Helpdesk;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
  public class UserAttachmentsVisibilityLimitationFilter : IFilter<File>
  {
    private readonly IFilter<Ticket>   _ticketFilter;
    private readonly ITicketRepository _ticketRepository;

    public UserAttachmentsVisibilityLimitationFilter(User currentUser, IFilter<Ticket> ticketFilter, ITicketRepository ticketRepository)
    {
      // Only the EndUser role is accepted; any other role throws an exception at construction
      // time.
      if (currentUser.UserRoleHd != UserRoleHd.EndUser)
      {
        throw new ArgumentException<UserAttachmentsVisibilityLimitationFilter>("This limitation filter may be added only for EndUser roleHd.");
      }

      _ticketFilter     = ticketFilter;
      _ticketRepository = ticketRepository;
    }

    public Expression<Func<File, bool>> Filter
    {
      get
      {
        // Unlike the agent filter, there is no AllTicketsFilter shortcut, so the ticket id query
        // is always built from the filter.
        var ticketsIds = _ticketRepository.Get(new []{_ticketFilter.Filter})
                                          .Where(t => !t.Deleted)
                                          .Select(t => t.Id)
                                          .Distinct();

        // Three alternatives are joined by ||. An article attachment passes only when its
        // article's Status is Published; its Deleted flag is not checked here.
        return f => f.Ticket             != null && ticketsIds.Any(t => t == f.Ticket.Id)
                    || f.TicketCommentAddedEvent != null && ticketsIds.Any(t => t == f.TicketCommentAddedEvent.Ticket.Id)
                    || f.ArticleAttachment       != null && f.ArticleAttachment.Status == ArticleStatus.Published;
      }
    }
  }
}
