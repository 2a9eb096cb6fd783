/*
 * Row linking an absent user to a replacement user over a start and end date, with a flag for
 * access to the absent user's tickets.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

public class OngoingAbsence : IEntity<int>
{
    private OngoingAbsence() // ef
    {
    }

    public int Id { get; private set; }

    public Guid AbsenceId { get; private set; }
    public DateTime AbsenceEndDate { get; private set; }
    public DateTime AbsenceStartDate { get; private set; }
    public int ReplacementUserId { get; private set; }
    /// <summary>
    /// Unlike the other fields, this one has a protected setter, so a subclass can change it.
    /// </summary>
    public bool AccessToAbsentUserTickets { get; protected set; }

    public User AbsentUser { get; private set; } = default!;
    public User ReplacementUser { get; private set; } = default!;
}
