/*
 * Sends the email an automation action asks for, one message per recipient address. Only subject
 * and content are set, with no ticket footer, and the unit of work is saved afterwards.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.Templates.Automations;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using System.Net.Mail;

namespace Tallarel.Helpdesk.Handlers.Emails.Automations;
public class SendEmailOnAutomationAction : IHandle<AutomationActionSendEmail>
{
    private readonly IHDEmailGenerator<AutomationEmailActionTemplateFooterData> _emailGenerator;
    private readonly IUnitOfWork _unitOfWork;

    public SendEmailOnAutomationAction(IHDEmailGenerator<AutomationEmailActionTemplateFooterData> emailGenerator, IUnitOfWork unitOfWork)
    {
        _emailGenerator = emailGenerator;
        _unitOfWork = unitOfWork;
    }

    public void Handle(AutomationActionSendEmail domainEvent)
    {
        var templateData = new AutomationEmailActionTemplateFooterData
        {
            Subject = domainEvent.Subject,
            Content = domainEvent.Content
        };

        foreach (string toAddress in domainEvent.ToAddresses)
        {
            // One template data object is reused, so To must be reset before each Process call. An
            // address that MailAddress cannot parse throws, which stops the remaining sends and
            // the save.
            templateData.To = new MailAddress(toAddress);

            _emailGenerator.Process<AutomationEmailActionTemplate>(templateData, null);
        }

        _unitOfWork.SaveChanges();
    }
}
