/*
 * Input for the assignee-change templates, each of which picks one of NewAssignee, OldAssignee or
 * Watcher as receiver and stamps with TicketAssigneeChangedEvent; every member here may be null.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedTemplateData : ATicketTemplateData
{
    public User? NewAssignee { get; set; }
    public User? OldAssignee { get; set; }
    public User? OriginUser { get; set; }
    public TicketAssigneeChangedEvent? TicketAssigneeChangedEvent { get; set; }
    public Uri? TicketUrl { get; set; }
    public User? Watcher { get; set; }
}
