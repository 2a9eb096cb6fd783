/*
 * Finds the user an outgoing email is addressed to: the To field is parsed as a mail address, and
 * its bare address must equal the Email of exactly one user, or Single throws.
 */
using System.Linq;
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    internal static class OutgoingEmailAddressExtensions
    {
        public static User GetAddressee(this OutgoingEmailMessage email, IUserService userService)
        {
            var address = new MailAddress(email.To).Address;
            return userService.GetUsers().Single(u => u.Email == address);
        }
    }
}
