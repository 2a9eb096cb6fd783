/*
 * Status-change emails for a ticket watcher, in two variants: one for changes made by an
 * automation and one for changes made by a user. Both templates address Input.Watcher and stamp
 * the message with the TicketStatusChangedEvent instead of the ticket. They keep ATicketTemplate's
 * thread references, so the message joins the ticket's existing thread for that watcher.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketStatusChanged;

public class TicketStatusChangedByAutomationWatcherTemplate : ATicketTemplate<TicketStatusChangedByAutomationTemplateData>
{
    public TicketStatusChangedByAutomationWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }

    protected override EmailStamp EmailStamp
    {
        // Overrides the ticket-keyed stamp from ATicketTemplate so that the outgoing message is
        // tied to the status-change event.
        get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketStatusChangedEvent);
    }

    protected override User Receiver { get => Input.Watcher; }
}

/// <summary>
/// Data for a change made by a user. OriginUser identifies the user who made the change; apart from
/// that, it has the same fields as the automation variant.
/// </summary>
public class TicketStatusChangedByUserTemplateData : ATicketTemplateData
{
    public TicketStatus NewTicketStatus { get; set; }
    public TicketStatus OldTicketStatus { get; set; }
    public User OriginUser { get; set; }
    public TicketStatusChangedEvent TicketStatusChangedEvent { get; set; }
    public System.Uri TicketUrl { get; set; }
    public User Watcher { get; set; }
}

/// <summary>
/// Same receiver and stamp logic as the automation template, but typed to the user-change data.
/// </summary>
public class TicketStatusChangedByUserWatcherTemplate : ATicketTemplate<TicketStatusChangedByUserTemplateData>
{
    public TicketStatusChangedByUserWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
    { }

    protected override EmailStamp EmailStamp { get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.TicketStatusChangedEvent); }
    protected override User Receiver { get => Input.Watcher; }
}

/// <summary>
/// Data for a change made by an automation. AutomationName stands where the user variant has
/// OriginUser.
/// </summary>
public class TicketStatusChangedByAutomationTemplateData : ATicketTemplateData
{
    public string AutomationName { get; set; }
    public TicketStatus NewTicketStatus { get; set; }
    public TicketStatus OldTicketStatus { get; set; }
    public TicketStatusChangedEvent TicketStatusChangedEvent { get; set; }
    public System.Uri TicketUrl { get; set; }
    public User Watcher { get; set; }
}
