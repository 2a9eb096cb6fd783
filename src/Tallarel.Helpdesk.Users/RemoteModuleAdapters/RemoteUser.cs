/*
 * Carries a user as returned by the remote user module and converts it implicitly to the domain
 * User.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.RemoteModuleAdapters
{
    public class RemoteUser
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public UserRole UserRole { get; set; }
        public bool Enabled { get; set; }
        public bool Activated { get; set; }
        public string ActivationToken { get; set; }

        public static implicit operator User(RemoteUser user)
        {
            // A null remote user converts to null, so callers can test the converted value for
            // null.
            if (user == null)
                return null;

            // ActivationToken is not copied and stays on the remote object only.
            return new User
            {
                Id = user.Id,
                Activated = user.Activated,
                Email = user.Email,
                Enabled = user.Enabled,
                FullName = user.FullName,
                UserName = user.UserName,
                UserRole = user.UserRole
            };
        }
    }
}
