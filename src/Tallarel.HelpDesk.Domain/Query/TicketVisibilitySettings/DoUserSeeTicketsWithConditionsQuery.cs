/*
 * Decides whether a user may see a ticket. Direct assignment or being a watcher grants access
 * without a query; otherwise a visibility query built from the user, the ticket's category and its
 * requester goes through the unit of work, and its Result flag decides. The replacement helpers
 * run the same check for whoever stands in for an absent user or an absent assignee.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;

public class DoUserSeeTicketsWithConditionsQuery : IQuery<BaseResult>
{
    public int UserId { get; set; }

    public Guid CategoryId { get; set; }

    public int? RequesterId { get; set; }
}

public static class DoUserSeeTicketsWithConditionsQueryExtensions
{
    /// <summary>
    /// The cheap in-memory checks run first, so the query runs only when neither one matches.
    /// </summary>
    public static async Task<bool> HasAccessTo(this IUnitOfWork unitOfWork, int userId, Ticket ticket)
    {
        if (ticket.Assignee != null && ticket.Assignee.Id == userId)
        {
            return true;
        }

        // Watchers is enumerated without a null check, so it must be loaded and non-null.
        if (ticket.Watchers.Any(w => w.Id == userId))
        {
            return true;
        }

        // A ticket without a category sends Guid.Empty, and one without a requester sends a null
        // RequesterId.
        return (
            await unitOfWork.GetQueryResult<DoUserSeeTicketsWithConditionsQuery, BaseResult>(
                new DoUserSeeTicketsWithConditionsQuery
                {
                    CategoryId = ticket.Category?.Id ?? Guid.Empty,
                    RequesterId = ticket.Requester?.Id,
                    UserId = userId
                }
            )
        ).Result;
    }

    /// <summary>
    /// Only the replacement's access is checked; with no user or no ongoing absence the result is
    /// false.
    /// </summary>
    public static Task<bool> HasReplacementUserAccessTo(this IUnitOfWork unitOfWork, Helpdesk.DomainModel.Users.User? user,
        Ticket ticket)
    {
        if (user?.OngoingAbsence is not null)
        {
            // The absent user's own rights play no part here.
            return unitOfWork.HasAccessTo(user.OngoingAbsence.ReplacementUser.Id, ticket);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Same rule applied to the ticket's assignee; an unassigned ticket or an assignee who is not
    /// absent gives false.
    /// </summary>
    public static Task<bool> HasReplacementUserAccessTo(this IUnitOfWork unitOfWork, Ticket ticket)
    {
        if (ticket.Assignee?.OngoingAbsence is not null)
        {
            return unitOfWork.HasAccessTo(ticket.Assignee.OngoingAbsence.ReplacementUser.Id, ticket);
        }

        return Task.FromResult(false);
    }
}
