/*
 * Defines the abstract base for every ticket event sent over REST, and the helper that copies
 * shared fields from a domain ticket event into it. Each subclass passes its fixed TicketEventType
 * to the protected constructor. In JSON, a "type" discriminator selects the subclass through the
 * attribute list. ToBaseRest fills the common fields on a new or caller-supplied DTO, then throws
 * if the DTO's type differs from the domain event's type.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using NJsonSchema.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    // Each JsonInheritance entry pairs a discriminator string with a subclass. The string is not
    // always the class name: for example "VncSessionStarted" selects
    // TicketStartedVncSessionEventRest, and "AutomationActionFailed" selects
    // TicketAutomationActionFailedRest.
    [JsonInheritanceConverterAttribute(typeof(TicketEventRest), "type")]
    [JsonInheritance("Created", typeof(TicketCreatedEventRest))]
    [JsonInheritance("StatusChanged", typeof(TicketStatusChangedEventRest))]
    [JsonInheritance("RelatedDeviceChanged", typeof(TicketRelatedDeviceChangedEventRest))]
    [JsonInheritance("AssigneeChanged", typeof(TicketAssigneeChangedEventRest))]
    [JsonInheritance("CategoryChanged", typeof(TicketCategoryChangedEventRest))]
    [JsonInheritance("PriorityChanged", typeof(TicketPriorityChangedEventRest))]
    [JsonInheritance("WorkingTimeChanged", typeof(TicketWorkingTimeChangedEventRest))]
    [JsonInheritance("CommentAdded", typeof(TicketCommentAddedEventRest))]
    [JsonInheritance("SubjectChanged", typeof(TicketSubjectChangedEventRest))]
    [JsonInheritance("DescriptionChanged", typeof(TicketDescriptionChangedEventRest))]
    [JsonInheritance("CustomFieldValueChanged", typeof(TicketCustomFieldValueChangedEventRest))]
    [JsonInheritance("RequesterChanged", typeof(TicketRequesterChangedEventRest))]
    [JsonInheritance("AutomationRun", typeof(TicketAutomationRunEventRest))]
    [JsonInheritance("AutomationActionFailed", typeof(TicketAutomationActionFailedRest))]
    [JsonInheritance("MergedWithAnother", typeof(TicketMergedWithAnotherEventRest))]
    [JsonInheritance("MergedWithThis", typeof(TicketMergedWithThisEventRest))]
    [JsonInheritance("Migrated", typeof(TicketMigratedEventRest))]
    [JsonInheritance("TicketDeleted", typeof(TicketDeletedEventRest))]
    [JsonInheritance("TicketLinkChanged", typeof(TicketLinkChangedEventRest))]
    [JsonInheritance("WatcherAdded", typeof(TicketWatcherAddedEventRest))]
    [JsonInheritance("WatcherRemoved", typeof(TicketWatcherRemovedEventRest))]
    [JsonInheritance("VncSessionStarted", typeof(TicketStartedVncSessionEventRest))]
    [JsonInheritance("TicketAccepted", typeof(TicketAcceptedEventRest))]
    [JsonInheritance("TicketRejected", typeof(TicketRejectedEventRest))]
    [JsonInheritance("TicketDecisionWithdrawn", typeof(TicketDecisionWithdrawnEventRest))]
    [JsonInheritance("ApproverDecisionTaken", typeof(ApproverDecisionTakenEventRest))]
    [JsonInheritance("ApproverDecisionWithdrawn", typeof(ApproverDecisionWithdrawnEventRest))]
    [JsonInheritance("TicketApprovalPathAdded", typeof(TicketApprovalPathAddedEventRest))]
    [JsonInheritance("TicketApprovalPathDeleted", typeof(TicketApprovalPathDeletedEventRest))]
    [JsonInheritance("ChangedApprovalType", typeof(ChangedApprovalTypeEventRest))]
    [JsonInheritance("TicketApproverAdded", typeof(TicketApproverAddedEventRest))]
    [JsonInheritance("TicketApproverRemoved", typeof(TicketApproverRemovedEventRest))]
    [JsonInheritance("TicketApproverChanged", typeof(TicketApproverChangedEventRest))]
    [JsonInheritance("TicketApproverOrderChanged", typeof(TicketApproverOrderChangedEventRest))]
    [JsonInheritance("TicketAssetAdded", typeof(TicketAssetAddedEventRest))]
    [JsonInheritance("TicketAssetDeleted", typeof(TicketAssetDeletedEventRest))]
    public abstract class TicketEventRest
    {
        // Protected, so only subclasses can construct it. Each subclass supplies a parameterless
        // constructor that passes its own fixed type, which satisfies ToBaseRest's new()
        // constraint while still pinning Type.
        protected TicketEventRest(TicketEventType type)
        {
            Type = type;
        }

        [Required] public DateTime CreationDate { get; set; }
        [Required] public string Id { get; set; }
        [Required] public Origin Origin { get; set; }
        // Required on this and the other value-type properties is met by any value, including the
        // default.
        [Required] public bool TicketDeleted { get; set; }
        [Required] public int TicketDisplayId { get; set; }
        [Required] public string TicketId { get; set; }
        [Required] public string TicketSubject { get; set; }
        // Get-only, so Type keeps the value the subclass constructor passed and no caller or
        // deserializer can change it afterward.
        [Required] public TicketEventType Type { get; }
    }

    public static class TicketEventExtensions
    {
        /// <summary>
        /// Copies the shared event and ticket fields from the domain event onto dto and returns
        /// that same instance. This lets a caller first fill a subclass's own fields, then pass it
        /// in to get the base fields added.
        /// </summary>
        public static TDto ToBaseRest<TPresentable, TDto>(this TPresentable @event, TDto dto = null)
            where TPresentable : Tallarel.Helpdesk.DomainModel.TicketEvents.TicketEvent
            where TDto : TicketEventRest, new()
        {
            // Keeps a caller-supplied DTO, such as a TicketCommentAddedEventRest that already
            // holds Content, and creates a fresh TDto only when none is given.
            dto = dto ?? new TDto();

            // Domain IDs are turned into strings here, matching the string-typed Id and TicketId
            // properties.
            dto.Id = @event.Id.ToString();
            dto.TicketId = @event.Ticket.Id.ToString();
            dto.TicketDisplayId = @event.Ticket.DisplayId;
            dto.TicketDeleted = @event.Ticket.Deleted;
            dto.Origin = @event.Origin.ToRest();
            dto.CreationDate = @event.CreationDate;
            dto.TicketSubject = @event.Ticket.Subject;

            // The check runs after every field is written, so on a mismatch the supplied dto is
            // already modified when the exception is thrown. For example, passing a
            // TicketPriorityChangedEventRest for a CategoryChanged event throws with both type
            // names in the message.
            if (dto.Type != @event.Type)
                throw new ArgumentException($"Ticket event type mismatch: {dto.Type} != {@event.Type} !");

            return dto;
        }
    }
}
