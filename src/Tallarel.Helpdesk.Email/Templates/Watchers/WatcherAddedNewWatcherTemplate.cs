/*
 * Tells a user that they were added as a watcher of a ticket. Because it derives from the
 * user-receiver base rather than ATicketTemplate, it repeats the ticket stamp and the per-receiver
 * thread references itself, using the email database context. Its data still derives from
 * ATicketTemplateData, so the description and the role-filtered custom fields are available.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.Email.TemplateProcessors.Templates;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Email.Templates.Watchers;

public class WatcherAddedNewWatcherTemplate : AEmailTemplateWithUserReceiver<WatcherAddedTemplateData>
{
    private readonly IEmailDbContext _emailDbContext;
    public WatcherAddedNewWatcherTemplate(IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
        _emailDbContext = emailDbContext;
    }

    protected override EmailStamp EmailStamp { get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.Ticket); }
    protected override User Receiver { get => Input.Watcher; }
    /// <summary>
    /// The thread is looked up for the watcher being notified and is queried on every access.
    /// </summary>
    protected override string[] References => _emailDbContext.GetTicketThread(Input.Ticket.Id, Receiver).ToArray();
}

public class WatcherAddedTemplateData : Tickets.ATicketTemplateData
{
    public OriginTypeTemplates OriginType { get; set; }
    /// <summary>
    /// OriginUser is the user who made the change, distinct from Watcher, who receives the mail.
    /// </summary>
    public User OriginUser { get; set; }
    public Uri TicketUrl { get; set; }
    public User Watcher { get; set; }
}
