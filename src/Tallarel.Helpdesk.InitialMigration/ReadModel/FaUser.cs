/*
 * Holds one legacy user account. IsDeleted is a string that the assignment service parses with
 * bool.Parse, so it must read true or false.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public class FaUser
    {
        public string AccessRights { get; set; }

        public string Email { get; set; }

        public string FullName { get; set; }

        public int Id { get; set; }

        public string IsActive { get; set; }

        public string IsDeleted { get; set; }

        public string IsEnabled { get; set; }

        public string Role { get; set; }

        public string UserName { get; set; }
    }
}
