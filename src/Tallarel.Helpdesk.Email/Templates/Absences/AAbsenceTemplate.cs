/*
 * Base for absence notification emails: the data adds an absence id, and each subclass only names
 * the receiving user. From that receiver, the message id and the absence id the template builds an
 * absence email stamp, and it reads the earlier thread for that absence and receiver to fill
 * References.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Absences
{
    public class AAbsenceTemplateData : ATemplateData
    {
        public Guid AbsenceId { get; set; }
    }

    public abstract class AAbsenceTemplate<TTemplateData> : AEmailTemplateWithUserReceiver<TTemplateData> where TTemplateData : AAbsenceTemplateData
    {
        private readonly IEmailDbContext _emailDbContext;

        protected AAbsenceTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(messageIdGenerator)
        {
            _emailDbContext = emailDbContext;
        }

        protected override EmailStamp EmailStamp => new AbsenceEmailStamp(Receiver, MessageId, Input.AbsenceId);

        /// <summary>
        /// An expression-bodied property, so the email store is queried on every access and
        /// reflects what it holds at that moment.
        /// </summary>
        protected override string[] References => _emailDbContext.GetAbsenceThread(Input.AbsenceId, Receiver).ToArray();
    }
}
