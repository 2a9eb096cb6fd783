/*
 * Describes a change to an approval template as a domain event: the template id, the kind of
 * change and an origin snapshot are set once in the constructor and cannot be reassigned from
 * outside.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Tickets.DomainEvents {

    public class ApprovalTemplateEvent : IDomainEvent
    {
        public ApprovalTemplateEvent(Guid approvalTemplateId, ApprovalTemplateEventTypeEnum type, OriginSnapshot origin) {
            ApprovalTemplateId = approvalTemplateId;
            Type = type;
            Origin = origin;
        }

        public Guid ApprovalTemplateId { get; private set; }
        public ApprovalTemplateEventTypeEnum Type { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }
}
