/*
 * Holds one user's absence between a start and end date, with the user who stands in for them, a
 * colour and whether that replacement may reach the absent user's tickets. The public constructor
 * draws a fresh Guid key. The protected parameterless one leaves every property at its default.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.Absences
{
    public class Absence : IEntity<Guid>
    {
        public Absence(DateTime startDate, DateTime endDate, string color, User absentUser, User replacementUser, bool accessToAbsentUserTickets = false)
        {
            this.Id = Guid.NewGuid();
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Color = color;
            this.AbsentUser = absentUser;
            this.ReplacementUser = replacementUser;
            this.AccessToAbsentUserTickets = accessToAbsentUserTickets;
        }

        protected Absence()
        {
        }

        public virtual User AbsentUser { get; set; }
        public bool AccessToAbsentUserTickets { get; set; }
        public string Color { get; set; }
        public DateTime EndDate { get; set; }
        public Guid Id { get; protected set; }
        public virtual User ReplacementUser { get; set; }
        public DateTime StartDate { get; set; }
    }
}
