/*
 * Shared base for ticket emails and for template data that carries a ticket. The template stamps
 * each message with the receiver, the message ID and Input.Ticket, and reads the ticket's thread
 * for that receiver as References. Setting Ticket on the data precomputes the HTML-stripped
 * description, the custom field values and the description flag. TicketCustomFields then filters
 * those values by the receiver's role.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Extensions;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketStatusChanged;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Email.Templates.Tickets;

public abstract class ATicketTemplate<TTemplateData> : AEmailTemplateWithUserReceiver<TTemplateData> where TTemplateData : ATicketTemplateData
{
    private readonly IEmailDbContext _emailDbContext;

    protected ATicketTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) 
        : base(messageIdGenerator)
    {
        _emailDbContext = emailDbContext;
    }

    /// <summary>
    /// A new stamp is built on each access and keyed to the ticket. ATicketCreatedTemplate
    /// overrides this to key the stamp to the creation event instead.
    /// </summary>
    protected override EmailStamp EmailStamp { get => new TicketEmailStamp(EmailStampDirection.Outgoing, null, Receiver, MessageId, Input.Ticket); }

    /// <summary>
    /// Queries the thread for this ticket id and receiver on every access, then copies it into an
    /// array.
    /// </summary>
    protected override string[] References => _emailDbContext.GetTicketThread(Input.Ticket.Id, Receiver).ToArray();
}

public abstract class ATicketTemplateData : ATemplateData
{
    private TicketCustomFieldTemplateData[] _ticketCustomFields;
    private DomainModel.Tickets.Ticket _ticket;

    /// <summary>
    /// Both properties are written only by the Ticket setter and stay at their defaults until
    /// Ticket is assigned.
    /// </summary>
    public bool ShowDescription { get; private set; }
    public string DescriptionWithOutHtml { get; private set; }

    public IEnumerable<TicketCustomFieldTemplateData> TicketCustomFields
    {
        get
        {
            // Before Ticket is assigned there are no fields, so callers get an empty sequence
            // rather than null.
            if (_ticketCustomFields == null) return Array.Empty<TicketCustomFieldTemplateData>();

            // End-user receivers see only fields with Public visibility; every other role, or no
            // receiver, sees all fields.
            return Receiver?.UserRoleHd == UserRoleHd.EndUser
                ? _ticketCustomFields.Where(x => x.Visibility == DomainModel.CustomFields.CustomFieldVisibility.Public)
                : _ticketCustomFields;
        }
    }

    public DomainModel.Tickets.Ticket Ticket
    {
        get => _ticket;
        set
        {
            _ticket = value;
            // The non-greedy pattern removes each tag on its own, so "<p>Hi <b>all</b></p>"
            // becomes "Hi all". Because '.' does not match a newline, a tag that spans lines is
            // left in place.
            DescriptionWithOutHtml = System.Text.RegularExpressions.Regex.Replace(value.GetDescription(), @"<.*?>", string.Empty);
            _ticketCustomFields = _ticket.GetTicketCustomFieldValue();
            // True unless the category's form explicitly sets DescriptionHidden to true. A missing
            // category, form or flag shows the description.
            ShowDescription = _ticket?.Category?.CustomFieldForm?.DescriptionHidden != true;
        }
    }
}
