/*
 * Tells a user that they were removed as a watcher of a ticket. It mirrors
 * WatcherAddedNewWatcherTemplate: the ticket stamp, Input.Watcher as receiver and that watcher's
 * thread references. Its data reuses ATicketTemplateData for the description and custom fields.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Email.Templates.Watchers;

public class WatcherRemovedOldWatcherTemplate : AEmailTemplateWithUserReceiver<WatcherRemovedTemplateData>
{
    private readonly IEmailDbContext _emailDbContext;

    public WatcherRemovedOldWatcherTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
        _emailDbContext = emailDbContext;
    }

    protected override EmailStamp EmailStamp { get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.Ticket); }
    protected override User Receiver { get => Input.Watcher; }
    /// <summary>
    /// The lookup uses the removed watcher as Receiver, so the thread is resolved for that user.
    /// </summary>
    protected override string[] References => _emailDbContext.GetTicketThread(Input.Ticket.Id, Receiver).ToArray();
}

public class WatcherRemovedTemplateData : Tickets.ATicketTemplateData
{
    public User OriginUser { get; set; }
    public Uri TicketUrl { get; set; }
    public User Watcher { get; set; }
}
