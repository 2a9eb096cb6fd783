/*
 * Serves as the shared base for ticket history events. Each subclass passes in an Origin, the
 * ticket, a type and a flag. This class unpacks the origin into its user, ticket assignment,
 * origin type and automation run id, and stores them as separate properties. One class carries the
 * fields of every event kind; each subclass fills only the ones it needs, and the rest keep their
 * null or default values. The Origin property later rebuilds an Origin object from the stored
 * parts.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public abstract class TicketEvent : IEntity<Guid>
    {
        private Origin _origin;

        /// <summary>
        /// Shorthand for events stamped with the current time. It forwards to the full constructor
        /// with SystemTime.UtcNow, and its boolean becomes AffectsLastUpdateDateForEndUser.
        /// </summary>
        protected TicketEvent(Origin origin, Ticket ticket, TicketEventType type, bool visibleToEndUser)
            : this(origin, ticket, SystemTime.UtcNow, type, visibleToEndUser)
        {
        }

        /// <summary>
        /// This chains to the parameterless constructor first, so Id gets assigned, and then
        /// overwrites the CreationDate set there with eventCreationDate. The origin object itself
        /// is not stored; only its Type, User, AutomationRunId and TicketAssignment are copied, and
        /// a null origin throws at origin.Type.
        /// </summary>
        protected TicketEvent(Origin origin, Ticket ticket, DateTime eventCreationDate, TicketEventType type, bool affectsLastUpdateDateForEndUser)
            : this()
        {
            Ticket = ticket;
            CreationDate = eventCreationDate;
            _originType = origin.Type;
            Type = type;
            _originType = origin.Type;
            User = origin.User;
            _automationRunId = origin.AutomationRunId;
            TicketAssignment = origin.TicketAssignment;
            AffectsLastUpdateDateForEndUser = affectsLastUpdateDateForEndUser;
        }

        /// <summary>
        /// Runs for every instance, including those built through the full constructor. It gives
        /// each event a fresh Guid Id and a default CreationDate of SystemTime.UtcNow.
        /// </summary>
        protected TicketEvent()
        {
            Id = Guid.NewGuid();
            CreationDate = SystemTime.UtcNow;
        }

        /// <summary>
        /// Set from the constructor's boolean. For example, TicketAcceptedEvent passes true,
        /// TicketDeletedEvent and TicketLinkChangedEvent pass false, and
        /// TicketCustomFieldValueChangedEvent passes whether the custom field's visibility is
        /// Public.
        /// </summary>
        public bool AffectsLastUpdateDateForEndUser { get; set; }
        public DateTime CreationDate { get; protected set; }
        public Guid Id { get; private set; }
        /// <summary>
        /// Built lazily from the stored origin type, User, automation run id and TicketAssignment,
        /// then cached in _origin. After the first read, the same object is returned, so later
        /// changes to User or TicketAssignment do not show up in it.
        /// </summary>
        public Origin Origin => _origin ?? (_origin = new Origin(_originType) { User = User, AutomationRunId = _automationRunId, TicketAssignment = TicketAssignment });
        public virtual Ticket Ticket { get; protected set; }
        public virtual TicketEventType Type { get; protected set; }
        public virtual User User { get; protected internal set; }
        /// <summary>
        /// Holds the origin type copied from the constructor so that Origin can be rebuilt from it.
        /// </summary>
        [NonPublicColumn]
        internal OriginType _originType { get; set; }
        public virtual TicketAssignment TicketAssignment { get; protected set; }
        /// <summary>
        /// From here on, the properties belong to individual event kinds and stay null unless that
        /// kind sets them. For example, TicketApproverChangedEvent sets OldApprover, and the
        /// approver decision events set Accepted.
        /// </summary>
        public virtual User OldApprover { get; protected set; }
        public virtual User Approver { get; protected set; }
        public virtual User Watcher { get; protected set; }
        public virtual User NewAssignee { get; protected set; }
        public virtual User OldAssignee { get; protected set; }
        public virtual AutomationAction Action { get; protected set; }
        public virtual AutomationRun AutomationRun { get; protected set; }
        public virtual Category NewCategory { get; protected set; }
        public virtual Category OldCategory { get; protected set; }
        public virtual Priority NewPriority { get; protected set; }
        public virtual Priority OldPriority { get; protected set; }
        public virtual Device NewRelatedDevice { get; protected set; }
        public virtual Device OldRelatedDevice { get; protected set; }
        public virtual User NewRequester { get; protected set; }
        public virtual User OldRequester { get; protected set; }
        public TicketStatus? NewStatus { get; protected set; }
        public TicketStatus? OldStatus { get; protected set; }
        public string NewSubject { get; set; }
        public string OldSubject { get; set; }
        public int? NewWorkingTime { get; protected set; }
        public int? OldWorkingTime { get; protected set; }
        public string Subject { get; protected set; }
        public bool? ByAdminOrAgent { get; protected set; }
        public string Content { get; protected set; }
        public string ContentSearchPhrases { get; protected set; }
        public bool? IsInternal { get; protected set; }
        public ApprovalPathTypeEnum? NewApprovalPathType { get; set; }
        public ApprovalPathTypeEnum? OldApprovalPathType { get; set; }
        public bool? Accepted { get; set; }
        public int? AnotherTicketDisplayId { get; protected set; }
        public Guid? AnotherTicketId { get; protected set; }
        public string AnotherTicketSubject { get; protected set; }
        public string TicketMergedWithAnotherEvent_MergeReasonDescription { get; protected set; }
        public Guid? RelatedStatusChangeEventId { get; protected set; }
        public int? MergedTicketDisplayId { get; protected set; }
        public Guid? MergedTicketId { get; protected set; }
        public string MergedTicketSubject { get; protected set; }
        public string TicketMergedWithThisEvent_MergeReasonDescription { get; protected set; }
        public string SucceededActionEventIdsSerialized { get; protected set; }
        public string FailedActionEventIdsSerialized { get; protected set; }
        public LinkType? LinkType { get; protected set; }
        public virtual TicketLink TicketLink { get; protected set; }
        public string NewDescription { get; protected set; }
        public string OldDescription { get; protected set; }
        public virtual CustomField CustomField { get; protected set; }
        public string NewTicketCustomFieldValue { get; protected set; }
        public string OldTicketCustomFieldValue { get; protected set; }
        /// <summary>
        /// Copied from origin.AutomationRunId and read back only when Origin is rebuilt.
        /// </summary>
        [NonPublicColumn]
        private Guid? _automationRunId { get; set; }
        public virtual FixedAsset FixedAsset { get; protected set; }
        public int? FixedAssetId { get; protected set; }
    }
}
