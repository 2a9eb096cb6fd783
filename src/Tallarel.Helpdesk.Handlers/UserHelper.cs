/*
 * Static helpers for User: one compares two users by Id, with a null on either side counting as
 * different, and the other checks Email by trying to parse it.
 */
using System.Net.Mail;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Handlers
{
    internal static class UserHelper
    {
        public static bool AreTheSame(
            User user1,
            User user2)
        {
            if ((user1 == null) || (user2 == null))
            {
                return false;
            }

            return user1.Id == user2.Id;
        }

        public static bool HasValidEmail(this User user)
        {
            var email = user.Email;

            try
            {
                // Any exception from the MailAddress parse, including for a null or empty Email,
                // makes the result false.
                var x = new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
