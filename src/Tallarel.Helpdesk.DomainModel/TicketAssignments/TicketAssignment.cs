/*
 * Ties a user to a set of ticket assignment conditions and a QuantifierTicketAssignment, with an
 * active flag and a Deleted flag. Each public constructor generates the Id, stamps the UTC
 * creation time and builds a fresh condition list; one accepts any mix of condition subclasses,
 * the other three typed sequences. Deleted starts false and can be changed only inside this
 * assembly.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    public class TicketAssignment: IEntity<Guid>
    {
        /// <summary>
        /// Leaves every property at its default; only subclasses or reflection can call it.
        /// </summary>
        protected TicketAssignment()
        {
            
        }

        public TicketAssignment(User user, bool isActive, QuantifierTicketAssignment ticketAssignmentTickets, IEnumerable<TicketAssignmentCondition.TicketAssignmentCondition> ticketAssignmentCondition)
        {
            Id = Guid.NewGuid();
            CreationDate = DateTime.UtcNow;
            User = user;
            IsActive = isActive;
            QuantifierTicketAssignment = ticketAssignmentTickets;
            TicketAssignmentConditions = new List<Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition.TicketAssignmentCondition>();
            // A null condition sequence yields an empty list rather than an exception; conditions
            // are added without setting their TicketAssignment back reference.
            if(ticketAssignmentCondition!=null)
                foreach (var condition in ticketAssignmentCondition) TicketAssignmentConditions.Add(condition);
        }

        public TicketAssignment(User user, bool isActive, QuantifierTicketAssignment ticketAssignmentTickets,
            IEnumerable<CategoryTicketAssignmentCondition> categoryConditions,
            IEnumerable<DepartmentTicketAssignmentCondition> departmentConditions,
            IEnumerable<RequesterUserGroupsTicketAssignmentCondition> requesterUserGroupsConditions)
        {
            Id = Guid.NewGuid();
            CreationDate = DateTime.UtcNow;
            User = user;
            IsActive = isActive;
            QuantifierTicketAssignment = ticketAssignmentTickets;
            TicketAssignmentConditions = new List<TicketAssignmentCondition.TicketAssignmentCondition>();
            // Conditions are appended in a fixed order, categories then departments then requester
            // groups, and any null sequence is simply skipped.
            if (categoryConditions != null)
                foreach (var condition in categoryConditions) TicketAssignmentConditions.Add(condition);
            if (departmentConditions != null)
                foreach (var condition in departmentConditions) TicketAssignmentConditions.Add(condition);
            if (requesterUserGroupsConditions != null)
                foreach (var condition in requesterUserGroupsConditions) TicketAssignmentConditions.Add(condition);
        }


        public Guid Id { get; private set; }
        public bool IsActive { get; set; }
        public bool Deleted { get; internal set; }
        public DateTime CreationDate { get; private set; }

        public QuantifierTicketAssignment QuantifierTicketAssignment { get; set; }

        /// <summary>
        /// Newtonsoft.Json leaves the conditions out when serializing an assignment.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<TicketAssignmentCondition.TicketAssignmentCondition> TicketAssignmentConditions { get; set; }

        public virtual User User { get; set; }

      
    }

}
