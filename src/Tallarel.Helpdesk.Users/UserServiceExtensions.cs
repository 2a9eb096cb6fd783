/*
 * Returns the user itself when no absence is ongoing, otherwise recursively resolves the absence's
 * replacement user, following chains of absences.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users
{
    public static class UserServiceExtensions
    {
        public static User GetReplacementUser(this User user)
        {
            if (user.OngoingAbsence == null)
            {
                return user;
            }

            return user.OngoingAbsence.ReplacementUser.GetReplacementUser();
        }
    }
}
