/*
 * Ticket creation shapes built on an abstract base. The base holds subject, description, category,
 * custom fields, attachments and images, and three subclasses for agents, end users and anonymous
 * users add differing extra fields.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;

namespace Tallarel.Helpdesk.RestModels.New
{
    public abstract class NewTicket
    {
        public IEnumerable<string> Attachments { get; set; }
        public IEnumerable<string> Images { get; set; }
        public string CategoryId { get; set; }
        public TicketCustomFieldsModel CustomFields { get; set; }
        public string Description { get; set; }
        public string Subject { get; set; }
    }

    public class NewTicketApproverChosen
    {
        public int PositionOrder { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// AssigneeId and RelatedDeviceId are nullable, so leaving them out gives null, while an
    /// omitted RequesterId becomes 0.
    /// </summary>
    public class NewTicketByAgent : NewTicket
    {
        public int? AssigneeId { get; set; }
        public string PriorityId { get; set; }
        public int? RelatedDeviceId { get; set; }
        public int RequesterId { get; set; }
        public IEnumerable<NewTicketApproverChosen> Approvers { get; set; }
        public IEnumerable<int> FixedAssetIds { get; set; }
    }

    public class NewTicketByEndUser : NewTicket
    {
        public string AgentId { get; set; }
        public IEnumerable<NewTicketApproverChosen> Approvers { get; set; }
        public IEnumerable<int> FixedAssetIds { get; set; }
    }

    /// <summary>
    /// Adds no members, so it carries only the base fields.
    /// </summary>
    public class NewTicketByAnonymousUser : NewTicket
    {
    }
}
