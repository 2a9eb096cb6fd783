/*
 * Stores outgoing emails as serialized rows in a local queue, and records email stamps that link
 * messages to tickets, absences, SLA metrics, users or errors. Add and DequeueMessage only stage
 * changes on the email db context and never save, so nothing is persisted until the caller saves
 * that context. Stamp validation goes through typed overloads: each overload checks the fields its
 * stamp type needs and then adds the stamp, mostly through AddEmailStamp.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App.Helper.Email.Serialization;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Absences;

namespace Tallarel.HelpDesk.App.Service.Utils.Email {
    public class EmailRepository : IEmailRepository, IEmailStampRepository {
        private readonly IEmailDbContext _emailDbContext;

        public EmailRepository(IEmailDbContext emailDbContext) {
            _emailDbContext = emailDbContext;
        }

        #region IEmailStampRepository Support

        /// <summary>
        /// Set to true by every message Add and never reset in this class, so it records whether
        /// this instance has queued anything.
        /// </summary>
        public bool AddedNewMessages { get; private set; }

        /// <summary>
        /// Takes the oldest message by CreationDate and returns null when the queue is empty. The
        /// removal is only staged, so the row stays in the database until the context is saved.
        /// </summary>
        public async Task<OutgoingEmailMessage> DequeueMessage() {
            var outgoingEmailMessage = await _emailDbContext.LocalMessages.OrderBy(m => m.CreationDate).FirstOrDefaultAsync();
            if (outgoingEmailMessage == null)
                return null;
            _emailDbContext.LocalMessages.Remove(outgoingEmailMessage);
            return JsonNetEmailMessageSerializer.Deserialize(outgoingEmailMessage
                .OutgoingEmail);
        }

        /// <summary>
        /// The message is always queued. A stamp is stored only when the metadata is the
        /// EmailStamp/User generic form and its stamp is not null.
        /// </summary>
        public void Add(OutgoingEmailMessage message, OutgoingEmailMessageMetadata metadata) {
            var localEmailMessage = new LocalEmailMessage(JsonNetEmailMessageSerializer.Serialize(message));
            _emailDbContext.LocalMessages.Add(localEmailMessage);
            AddedNewMessages = true;

            if (metadata is OutgoingEmailMessageMetadata<EmailStamp, User> withTicket) {
                if (withTicket.EmailStamp != null)
                    Add(withTicket.EmailStamp);
            }
        }

        public void Add(EmailStamp emailStamp) {
            // Dispatches on the runtime type. The first matching case wins. User and error stamps
            // go straight to AddEmailStamp with no type-specific check. Any other subtype throws.
            switch (emailStamp) {
                case TicketEmailStamp tickedEmailStamp:
                    Add(tickedEmailStamp);
                    break;
                case AbsenceEmailStamp absenceEmailStamp:
                    Add(absenceEmailStamp);
                    break;
                case ServiceLevelAgreementEmailStamp serviceLevelAgreementEmailStamp:
                    Add(serviceLevelAgreementEmailStamp);
                    break;
                case UserEmailStamp userEmailStamp:
                    AddEmailStamp(emailStamp);
                    break;
                case ErrorEmailStamp errorEmailStamp:
                    AddEmailStamp(emailStamp);
                    break;
                default:
                    throw new ArgumentException<EmailStamp>("Unknown EmailStamp type");
            }
        }
        
        public void Add(ServiceLevelAgreementEmailStamp emailStamp) {
            // An SLA stamp needs both a ticket and a metric. A stamp with no To user is then
            // dropped silently. It is added directly, so it skips the direction check in
            // AddEmailStamp.
            Require.NotEmpty<ArgumentException<Ticket>>(emailStamp.Ticket,
                () => new ArgumentException<Ticket>("Ticket cannot be empty"));
            Require.NotEmpty<ArgumentException<Ticket>>(emailStamp.Metric,
                () => new ArgumentException<Ticket>("Metric cannot be empty"));
            
            var user = emailStamp.To;
            if (user is null)
                return;
            
            _emailDbContext.EmailStamps.Add(emailStamp);
        }

        public void Add(TicketEmailStamp emailStamp) {
            Require.NotEmpty<ArgumentException<Ticket>>(emailStamp.Ticket,
                () => new ArgumentException<Ticket>("Ticket cannot be empty"));

            AddEmailStamp(emailStamp);
        }

        public void Add(AbsenceEmailStamp emailStamp) {
            Require.NotEmpty<ArgumentException<Absence>>(emailStamp.AbsenceId,
                () => new ArgumentException<Absence>("Absence cannot be empty"));

            AddEmailStamp(emailStamp);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Incoming stamps must have a From user. Outgoing stamps are added with no check, and any
        /// other direction value throws ArgumentOutOfRangeException.
        /// </summary>
        private void AddEmailStamp(EmailStamp emailStamp) {
            switch (emailStamp.Direction) {
                case EmailStampDirection.Incoming:
                    Require.NotEmpty<ArgumentException<User>>(emailStamp.From,
                        () => new ArgumentException<User>("From User cannot be empty"));
                    _emailDbContext.EmailStamps.Add(emailStamp);
                    break;
                case EmailStampDirection.Outgoing:
                    _emailDbContext.EmailStamps.Add(emailStamp);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
