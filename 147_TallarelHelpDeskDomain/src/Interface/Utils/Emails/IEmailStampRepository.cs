using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.HelpDesk.Domain.Interface.Utils.Emails
{
    /// <summary>
    /// Only adding stamps is part of this contract.
    /// </summary>
    public interface IEmailStampRepository
    {
        void Add(EmailStamp emailStamp);
    }
}
