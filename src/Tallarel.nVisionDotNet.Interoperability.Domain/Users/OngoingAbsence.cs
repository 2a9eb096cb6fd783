using System;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users;

public class OngoingAbsence
{
    /// <summary>
    /// No public constructor exists, and every setter is private.
    /// </summary>
    private OngoingAbsence()
    {

    }

    public int Id { get; private set; }

    public Guid AbsenceId { get; private set; }

    public DateTime AbsenceEndDate { get; private set; }

    public DateTime AbsenceStartDate { get; private set; }

    public int ReplacementUserId { get; private set; }

    public bool AccessToAbsentUserTickets { get; private set; }

    public User ReplacementUser { get; private set; }

    public User AbsentUser { get; private set; }
}
