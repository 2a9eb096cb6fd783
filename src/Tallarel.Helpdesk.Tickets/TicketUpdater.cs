/*
 * Carries update values for the ticket identified by Id, with one PropertyUpdater per editable
 * field. Images is the only property that is not wrapped in a PropertyUpdater.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Tickets
{
    public class TicketUpdater : IEntityUpdater<Guid, Ticket>
    {
        /// <summary>
        /// A Guid key, matching the IEntityUpdater&lt;Guid, Ticket&gt; type argument, rather than
        /// the int display id.
        /// </summary>
        public Guid Id { get; set; }

        public PropertyUpdater<string> Subject { get; set; }

        public PropertyUpdater<string> Description { get; set; }

        public IEnumerable<File> Images { get; set; }

        public PropertyUpdater<DomainModel.Users.User> Assignee { get; set; }

        public PropertyUpdater<DomainModel.Category> Category { get; set; }

        /// <summary>
        /// Wraps a comment event rather than a plain ticket field value.
        /// </summary>
        public PropertyUpdater<TicketCommentAddedEvent> CommentOnTicketClosed { get; set; }

        public PropertyUpdater<TicketCustomField[]> CustomFields { get; set; }

        public PropertyUpdater<FixedAsset[]> FixedAssets { get; set; }

        public PropertyUpdater<DomainModel.Priority> Priority { get; set; }

        /// <summary>
        /// Nullable, so the updater can carry a null device id.
        /// </summary>
        public PropertyUpdater<int?> RelatedDeviceId { get; set; }

        public PropertyUpdater<DomainModel.Users.User> Requester { get; set; }

        public PropertyUpdater<TicketStatus> Status { get; set; }

        public PropertyUpdater<int> WorkingTime { get; set; }
    }
}
