/*
 * Describes a partial update to the ticket assignment with the given Id, one PropertyUpdater per
 * updatable property.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Category = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.TicketAssignments
{
    public class TicketAssignmentUpdater : IEntityUpdater<Guid, TicketAssignment>
    {
        public Guid Id { get; set; }
        public PropertyUpdater<bool> IsActive { get; set; }
        public PropertyUpdater<List<TicketAssignmentCondition>> TicketAssignmentConditions { get; set; }
        /// <summary>
        /// TicketAssignmentTickets holds a QuantifierTicketAssignment, the same All/Selected value
        /// the filters test, not a collection of tickets.
        /// </summary>
        public PropertyUpdater<QuantifierTicketAssignment> TicketAssignmentTickets { get; set; }
        public PropertyUpdater<int> UserId { get; set; }
    }
}
