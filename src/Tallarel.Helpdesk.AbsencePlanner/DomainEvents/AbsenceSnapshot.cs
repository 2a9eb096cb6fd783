/*
 * Copies an absence's id, both user ids and both dates into a plain object, so events carry values
 * instead of a live entity.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Absences;

namespace Tallarel.Helpdesk.AbsencePlanner.DomainEvents
{
    public class AbsenceSnapshot
    {
        protected AbsenceSnapshot()
        {
        }

        private AbsenceSnapshot(Absence absence)
        {
            AbsenceId = absence.Id;
            AbsentUserId = absence.AbsentUser.Id;
            ReplacementUserId = absence.ReplacementUser.Id;
            StartDate = absence.StartDate;
            EndDate = absence.EndDate;
        }
        
        public Guid AbsenceId { get; set; }
        
        public int AbsentUserId { get; set; }
        
        public DateTime EndDate { get; set; }
            
        public int ReplacementUserId { get; set; }
        
        public DateTime StartDate { get; set; }

        /// <summary>
        /// The object cast keeps the null check off any == overload on Absence. Null maps to null;
        /// otherwise AbsentUser and ReplacementUser must both be non-null.
        /// </summary>
        public static implicit operator AbsenceSnapshot(Absence absence) => 
            (object)absence != null ? new AbsenceSnapshot(absence) : null;
    }
}
