/*
 * Sends a problem-report email when a ProblemReported event is handled. The event's fields and the
 * helpdesk name from settings fill a ReportProblemTemplate, the produced email goes to the email
 * sender, and then the unit of work saves changes. No errors are caught here, so if the settings
 * lookup, the template or the send throws, SaveChanges is never reached.
 */
using System;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email;
using Tallarel.Helpdesk.Email.Configuration;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Email.Templates.Helpers;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.UnitOfWork;

namespace Tallarel.Helpdesk.Handlers
{
    public class SendEmailAfterProblemReported : IHandle<ProblemReported>
    {
        private readonly IEmailConfiguration _config;
        private readonly IEmailSender _emailSender;
        private readonly ISettingsService _settingsService;
        private readonly IUnitOfWork _unitOfWork;

        public SendEmailAfterProblemReported(IEmailConfiguration config, IEmailSender emailSender,
                                                ISettingsService settingsService, IUnitOfWork unitOfWork)
        {
            _config = config;
            _emailSender = emailSender;
            _settingsService = settingsService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(ProblemReported domainEvent)
        {
            // A new template is built for each event, with a resource accessor over the email
            // configuration and the settings service.
            var mailTemplate = new ReportProblemTemplate(new ResourceAccessor(_config), _settingsService);
            // Every field except HelpdeskName is copied straight from the event; HelpdeskName is
            // read from the current appearance settings at handling time.
            var email = mailTemplate.Produce(new ReportProblemTemplate.TemplateData
                                                                    {
                                                                        Description = domainEvent.Description, 
                                                                        Subject = domainEvent.Subject, 
                                                                        ReporterEmailAddress = domainEvent.ReporterEmailAddress, 
                                                                        ViewUrl = domainEvent.ViewUrl, 
                                                                        TallarelSupportEmail = domainEvent.TallarelSupportEmail, 
                                                                        Version = domainEvent.Version,
                                                                        HelpdeskName = _settingsService.Get().Appearance.HelpdeskName
                                                                    });
            _emailSender.Send(email);
            // Pending changes in the unit of work are committed only after Send returns without
            // throwing.
            _unitOfWork.SaveChanges();
        }
    }
}
