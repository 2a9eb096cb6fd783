/*
 * Handles a ProblemReported event by copying its six fields (description, subject, reporter
 * address, view URL, support address and version) into a ReportProblemTemplateData. It then hands
 * that data to the email generator for ReportProblemTemplate and commits the unit of work. Both
 * dependencies are injected once and reused for every event this instance handles.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Email.Templates.ReportProblem;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Handlers.Emails
{
    public class SendEmailAfterProblemReported : IHandle<ProblemReported>
    {
        private readonly IHDEmailGenerator<ReportProblemTemplateData> _emailGenerator;

        private readonly IUnitOfWork _unitOfWork;

        public SendEmailAfterProblemReported(IHDEmailGenerator<ReportProblemTemplateData> emailGenerator,
            IUnitOfWork unitOfWork)
        {
            _emailGenerator = emailGenerator;
            _unitOfWork = unitOfWork;
        }

        public void Handle(ProblemReported domainEvent)
        {
            var emailData = new ReportProblemTemplateData
            {
                Description = domainEvent.Description,
                Subject = domainEvent.Subject,
                ReporterEmailAddress = domainEvent.ReporterEmailAddress,
                ViewUrl = domainEvent.ViewUrl,
                TallarelSupportEmail = domainEvent.TallarelSupportEmail,
                Version = domainEvent.Version
            };

            _emailGenerator.Process<ReportProblemTemplate>(emailData);
            // SaveChanges runs after Process, so it is skipped if Process throws.
            _unitOfWork.SaveChanges();
        }
    }
}
