/*
 * Event count for one assignee. Both properties have private setters, so the values are fixed
 * after construction.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;

public class AssigneeTicketEventStatsModel
{
    public AssigneeTicketEventStatsModel(User assignee, int count)
    {
        Assignee = assignee;
        Count = count;
    }

    [Required]
    public User Assignee { get; private set; }

    [Required]
    public int Count { get; private set; }
}
