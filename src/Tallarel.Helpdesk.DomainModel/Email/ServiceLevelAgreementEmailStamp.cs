/*
 * Stamps an outgoing email to a user about a service level agreement metric on a ticket. The
 * sender is null, and both the Ticket and the Metric are kept as navigation properties.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class ServiceLevelAgreementEmailStamp : EmailStamp
    {
        public ServiceLevelAgreementEmailStamp(User to, string messageId, Ticket ticket, Metric metric)
            : base(EmailStampDirection.Outgoing, null, to, messageId)
        {
            Ticket = ticket;
            Metric = metric;
        }

        protected ServiceLevelAgreementEmailStamp()
        {
        }

        public virtual Metric Metric { get; protected set; }

        public virtual Ticket Ticket { get; protected set; }
    }
}
