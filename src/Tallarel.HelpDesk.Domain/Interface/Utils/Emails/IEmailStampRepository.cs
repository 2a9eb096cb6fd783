using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.HelpDesk.Domain.Interface.Utils.Emails
{
    /// <summary>
    /// The Helpdesk's outgoing-mail queue (IEmailRepository, which the e-mail host and the unit
    /// of work take) that also stores the e-mail stamps.
    /// </summary>
    public interface IEmailStampRepository : Tallarel.Core.Domain.Interface.Utils.Email.IEmailRepository
    {
        void Add(EmailStamp emailStamp);
    }
}
