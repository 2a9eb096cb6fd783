/*
 * Flattens an Absence into a snapshot through an explicit cast that copies the dates, key,
 * replacement and ticket-access flag, and reduces the absent user to its integer Id.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.Absences
{
    public class OngoingAbsence
    {
        public DateTime AbsenceEndDate { get; protected set; }
        public Guid AbsenceId { get; protected set; }
        public DateTime AbsenceStartDate { get; protected set; }
        public int AbsentUserId { get; set; }
        public bool AccessToAbsentUserTickets { get; protected set; }
        public virtual User ReplacementUser { get; protected set; }

        /// <summary>
        /// Reads absence.AbsentUser.Id, so both the absence and its AbsentUser must be non-null;
        /// ReplacementUser is copied as a reference to the same User.
        /// </summary>
        public static explicit operator OngoingAbsence(Absence absence)
        {
            return new OngoingAbsence()
            {
                AbsenceStartDate = absence.StartDate,
                AbsenceEndDate = absence.EndDate,
                AbsentUserId = absence.AbsentUser.Id,
                AbsenceId = absence.Id,
                ReplacementUser = absence.ReplacementUser,
                AccessToAbsentUserTickets = absence.AccessToAbsentUserTickets,
            };
        }
    }
}
