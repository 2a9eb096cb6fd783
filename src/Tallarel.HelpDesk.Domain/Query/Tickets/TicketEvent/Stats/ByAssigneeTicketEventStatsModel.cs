/*
 * Ticket event counts: events related to the current user, all events, and one count per absent
 * assignee the user replaces, all set once in the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;

public class ByAssigneeTicketEventStatsModel
{
    public ByAssigneeTicketEventStatsModel(int relatedToMeEventCount, int allEventCount,
        IEnumerable<AssigneeTicketEventStatsModel> absentUserTicketEventStatsModel)
    {
        Me = relatedToMeEventCount;
        All = allEventCount;
        // The dictionary is keyed by assignee id, and a duplicate id makes ToDictionary throw.
        // Example: entries for users 5 and 7 with counts 3 and 1 give {5: 3, 7: 1}.
        AssigneesReplacedByMe = absentUserTicketEventStatsModel.ToDictionary(a => a.Assignee.Id, a => a.Count);
    }

    [Required]
    public int All { get; private set; }

    [Required]
    public IDictionary<int, int> AssigneesReplacedByMe { get; private set; }

    [Required]
    public int Me { get; private set; }
}
