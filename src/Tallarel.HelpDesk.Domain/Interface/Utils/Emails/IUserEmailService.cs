/*
 * Contract for finding users by e-mail address, both for a list of recipients and for one sender
 * address.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.Domain.Interface.Utils.Emails
{
    public interface IUserEmailService
    {
        IReadOnlyCollection<User> GetRecipientsUsers(IEnumerable<string> mailAddresses);
        IReadOnlyCollection<User> GetSenderUsers(string emailAddress);
    }
}
