/*
 * Web models for approval and asset history entries, plus extension methods that turn stored
 * domain events into those models. Each model passes a fixed TicketEventType to the base
 * constructor, so the class alone decides the event type. Every mapping creates a fresh model and
 * hands it to ToBaseRest for the shared event fields; event-specific values are set before or
 * after that call. Events that name an approver go through one generic helper that maps Approver,
 * and path events with no data of their own go through ToRest1. Nullable domain values are
 * flattened with GetValueOrDefault.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    /// <summary>
    /// Base for approval events that concern one approver user.
    /// </summary>
    public abstract class ATicketApprovalEventRestWithTargetUserRest : TicketEventRest
    {
        /// <summary>
        /// Subclasses supply their own TicketEventType here; the constructor is never used with a
        /// caller-chosen type in the code shown.
        /// </summary>
        public ATicketApprovalEventRestWithTargetUserRest(TicketEventType type) : base(type) { }

        /// <summary>
        /// Filled by the generic ToRest helper from the domain event's Approver; unlike Accepted,
        /// it carries no Required attribute.
        /// </summary>
        public User Approver { get; set; }
    }

    /// <summary>
    /// Carries only the shared event fields; the mapping calls ToBaseRest directly.
    /// </summary>
    public class TicketAcceptedEventRest : TicketEventRest
    {
        public TicketAcceptedEventRest() : base(TicketEventType.TicketAccepted) { }
    }

    public class TicketDecisionWithdrawnEventRest : TicketEventRest
    {
        public TicketDecisionWithdrawnEventRest() : base(TicketEventType.TicketDecisionWithdrawn) { }
    }

    public class TicketRejectedEventRest : TicketEventRest
    {
        public TicketRejectedEventRest() : base(TicketEventType.TicketRejected) { }
    }

    public class ApproverDecisionTakenEventRest : ATicketApprovalEventRestWithTargetUserRest
    {
        public ApproverDecisionTakenEventRest() : base(TicketEventType.ApproverDecisionTaken) { }

        /// <summary>
        /// Always sent, but false covers both a rejection and a missing stored decision.
        /// </summary>
        [Required]
        public bool Accepted { get; set; }
    }

    public class ApproverDecisionWithdrawnEventRest : ATicketApprovalEventRestWithTargetUserRest
    {
        public ApproverDecisionWithdrawnEventRest() : base(TicketEventType.ApproverDecisionWithdrawn) { }

        [Required]
        public bool Accepted { get; set; }

        /// <summary>
        /// Pairs with Accepted so a client can ignore Accepted when this is false.
        /// </summary>
        [Required]
        public bool AcceptedKnown { get; set; }
    }

    /// <summary>
    /// Maps stored approval decision events to their web models.
    /// </summary>
    public static class MakeApprovalDecisionEventExtensions
    {
        /// <summary>
        /// Fills only the approver; the shared event fields come from ToBaseRest.
        /// </summary>
        private static T ToRest<T>(this ATicketApprovalEventWithTargetUser @event) where T : ATicketApprovalEventRestWithTargetUserRest, new()
        {
            // The approver is mapped before ToBaseRest runs, so the object ToBaseRest receives
            // already has Approver set; its return value is what callers get as T.
            return @event.ToBaseRest(new T
            {
                Approver = @event.Approver.ToRest()
            });
        }

        /// <summary>
        /// Accepted, rejected and withdrawn ticket decisions carry nothing beyond the shared
        /// fields, so no helper is needed.
        /// </summary>
        public static TicketAcceptedEventRest ToRest(this TicketAcceptedEvent @event)
        {
            return @event.ToBaseRest(new TicketAcceptedEventRest());
        }

        public static TicketRejectedEventRest ToRest(this TicketRejectedEvent @event)
        {
            return @event.ToBaseRest(new TicketRejectedEventRest());
        }

        public static TicketDecisionWithdrawnEventRest ToRest(this TicketDecisionWithdrawnEvent @event)
        {
            return @event.ToBaseRest(new TicketDecisionWithdrawnEventRest());
        }

        public static ApproverDecisionTakenEventRest ToRest(this ApproverDecisionTakenEvent @event)
        {
            // The helper has already filled Approver and the shared fields, so only Accepted is
            // left to set.
            var rest = @event.ToRest<ApproverDecisionTakenEventRest>();
            // A null decision becomes false, so Accepted alone cannot tell "rejected" from "not
            // recorded".
            rest.Accepted = @event.Accepted.GetValueOrDefault();
            return rest;
        }

        public static ApproverDecisionWithdrawnEventRest ToRest(this ApproverDecisionWithdrawnEvent @event)
        {
            // AcceptedKnown tells whether Accepted came from a stored value or is the false
            // default.
            var rest = @event.ToRest<ApproverDecisionWithdrawnEventRest>();
            // A stored true or false is copied as is; null becomes false.
            rest.Accepted = @event.Accepted.GetValueOrDefault();
            // For example, a null stored value gives Accepted false and AcceptedKnown false.
            rest.AcceptedKnown = @event.Accepted != null;
            return rest;
        }

        /// <summary>
        /// Added and removed approver events carry nothing beyond the approver, so the helper
        /// result is returned unchanged.
        /// </summary>
        public static TicketApproverAddedEventRest ToRest(this TicketApproverAddedEvent @event) =>
            @event.ToRest<TicketApproverAddedEventRest>();

        public static TicketApproverChangedEventRest ToRest(this TicketApproverChangedEvent @event)
        {
            // Approver here holds the new approver, filled by the helper.
            var rest = @event.ToRest<TicketApproverChangedEventRest>();
            // OldApprover is mapped separately because the shared helper fills only the new
            // approver.
            rest.OldApprover = @event.OldApprover.ToRest();

            return rest;
        }

        public static TicketApproverRemovedEventRest ToRest(this TicketApproverRemovedEvent @event) =>
            @event.ToRest<TicketApproverRemovedEventRest>();
    }

    /// <summary>
    /// Added, deleted and order-changed path events carry only the shared fields and map through
    /// ToRest1.
    /// </summary>
    public class TicketApprovalPathAddedEventRest : TicketEventRest
    {
        public TicketApprovalPathAddedEventRest() : base(TicketEventType.TicketApprovalPathAdded) { }
    }

    public class TicketApprovalPathDeletedEventRest : TicketEventRest
    {
        public TicketApprovalPathDeletedEventRest() : base(TicketEventType.TicketApprovalPathDeleted) { }
    }

    /// <summary>
    /// Both path types are required, and ToRest always sets them, even when the stored values are
    /// missing.
    /// </summary>
    public class ChangedApprovalTypeEventRest : TicketEventRest
    {
        public ChangedApprovalTypeEventRest() : base(TicketEventType.ChangedApprovalType) { }

        [Required]
        public ApprovalPathTypeEnum NewApprovalPathType { get; set; }

        [Required]
        public ApprovalPathTypeEnum OldApprovalPathType { get; set; }
    }

    public class TicketApproverAddedEventRest : ATicketApprovalEventRestWithTargetUserRest
    {
        public TicketApproverAddedEventRest() : base(TicketEventType.TicketApproverAdded) { }
    }

    public class TicketApproverChangedEventRest : ATicketApprovalEventRestWithTargetUserRest
    {
        public TicketApproverChangedEventRest() : base(TicketEventType.TicketApproverChanged) { }

        /// <summary>
        /// Set only by ToRest after the helper runs, and has no Required attribute.
        /// </summary>
        public User OldApprover { get; set; }
    }

    public class TicketApproverOrderChangedEventRest : TicketEventRest
    {
        public TicketApproverOrderChangedEventRest() : base(TicketEventType.TicketApproverOrderChanged) { }
    }

    public class TicketApproverRemovedEventRest : ATicketApprovalEventRestWithTargetUserRest
    {
        public TicketApproverRemovedEventRest() : base(TicketEventType.TicketApproverRemoved) { }
    }

    /// <summary>
    /// Maps approval path events that carry no data beyond the shared event fields.
    /// </summary>
    public static class TicketApprovalPathEventsExtensions
    {
        /// <summary>
        /// Accepts any domain TicketEvent, creates an empty T through the new() constraint, and
        /// lets ToBaseRest fill the shared fields.
        /// </summary>
        private static T ToRest1<T>(this Tallarel.Helpdesk.DomainModel.TicketEvents.TicketEvent @event) where T : TicketEventRest, new()
        {
            return @event.ToBaseRest(new T());
        }

        public static TicketApprovalPathAddedEventRest ToRest(this TicketApprovalPathAddedEvent @event) =>
            @event.ToRest1<TicketApprovalPathAddedEventRest>();

        public static TicketApprovalPathDeletedEventRest ToRest(this TicketApprovalPathDeletedEvent @event) =>
            @event.ToRest1<TicketApprovalPathDeletedEventRest>();

        public static TicketApproverOrderChangedEventRest ToRest(this TicketApproverOrderChangedEvent @event) =>
            @event.ToRest1<TicketApproverOrderChangedEventRest>();

        public static ChangedApprovalTypeEventRest ToRest(this ChangedApprovalTypeEvent @event)
        {
            // ToRest1 fills the shared fields first; the two path types are copied afterwards.
            var rest = @event.ToRest1<ChangedApprovalTypeEventRest>();
            // A missing path type becomes 0, which names no path type, so both types are always set.
            rest.NewApprovalPathType = @event.NewApprovalPathType.GetValueOrDefault();
            // Old and new types are flattened independently, so one can be a stored value while
            // the other is the default.
            rest.OldApprovalPathType = @event.OldApprovalPathType.GetValueOrDefault();

            return rest;
        }
    }

    /// <summary>
    /// History entry for an asset added to a ticket, sent with a required HasAccess flag next to
    /// the asset.
    /// </summary>
    public class TicketAssetAddedEventRest : TicketEventRest
    {
        public TicketAssetAddedEventRest() : base(TicketEventType.TicketAssetAdded) { }

        /// <summary>
        /// Uses the FixedAssetDto model from the FixedAssets namespace rather than a type defined
        /// with these event models.
        /// </summary>
        [Required]
        public Tallarel.Helpdesk.RestModels.FixedAssets.FixedAssetDto Asset { get; set; }

        [Required]
        public bool HasAccess { get; set; }
    }
}
