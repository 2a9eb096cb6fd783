/*
 * Sends an automation's email with a footer describing the ticket that triggered it. The ticket
 * and automation are loaded by id and a ticket link is built. The same template data then goes to
 * each recipient in turn, with only To changing, before the unit of work is saved.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.Templates.Automations;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using System;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Handlers.Emails.Automations;
public class SendEmailOnAutomationActionWithFooter : IHandle<AutomationActionSendEmailWithFooter>
{
    private readonly IAutomationRepository _automationRepository;
    private readonly IHDEmailGenerator<AutomationEmailActionTemplateFooterData> _emailGenerator;
    private readonly ITicketRepository _ticketRepository;
    private readonly IUnitOfWork _unitOfWork;
    private readonly UrlGenerator _urlGenerator;

    public SendEmailOnAutomationActionWithFooter(IHDEmailGenerator<AutomationEmailActionTemplateFooterData> emailGenerator, ITicketRepository ticketRepository, IAutomationRepository automationRepository, UrlGenerator urlGenerator, IUnitOfWork unitOfWork)
    {
        _ticketRepository = ticketRepository;
        _emailGenerator = emailGenerator;
        _unitOfWork = unitOfWork;
        _urlGenerator = urlGenerator;
        _automationRepository = automationRepository;
    }

    public void Handle(AutomationActionSendEmailWithFooter domainEvent)
    {
        var ticket = _ticketRepository.Get(domainEvent.TicketId);
        var automation = _automationRepository.Get(domainEvent.AutomationId);

        // The link is placed in TicketUrl so the footer can point recipients to the ticket.
        Uri ticketUri = _urlGenerator.GetTicketUri(ticket);

        // Subjects longer than 100 characters are cut to their first 99. A 150-character subject
        // becomes 99 characters, while one of exactly 100 stays whole.
        string ticketTitle = ticket.Subject.Length > 100 ? ticket.Subject.Substring(0, 99) : ticket.Subject;
        // Assignee and requester names fall back from FullName to UserName when FullName is null,
        // and become empty strings when the ticket has no assignee or requester. The automation's
        // Subject serves as its name in the footer.
        var templateData = new AutomationEmailActionTemplateFooterData
        {
            Subject = domainEvent.Subject,
            Content = domainEvent.Content,
            FooterAutomationName = automation.Subject,
            FooterTicketAssigneeName = ticket.Assignee == null ? string.Empty : ticket.Assignee.FullName ?? ticket.Assignee.UserName,
            FooterTicketDisplayId = ticket.DisplayId,
            FooterTicketRequesterName = ticket.Requester == null ? string.Empty : ticket.Requester.FullName ?? ticket.Requester.UserName,
            FooterTicketTitle = ticketTitle,
            TicketUrl = ticketUri,
            Ticket = ticket
        };

        foreach (string toAddress in domainEvent.ToAddresses)
        {
            templateData.To = new MailAddress(toAddress);

            _emailGenerator.Process<AutomationEmailActionTemplate>(templateData, null);
        }

        _unitOfWork.SaveChanges();
    }
}
