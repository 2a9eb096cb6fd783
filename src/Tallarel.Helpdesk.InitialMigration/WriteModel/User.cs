/*
 * Target user keyed by integer id, with user name, full name, email, role, and activated, enabled
 * and deleted flags.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class User
	{
		public bool Activated { get; set; }

		public bool Deleted { get; set; }

		public string Email { get; set; }

		public bool Enabled { get; set; }

		public string FullName { get; set; }

		public int Id { get; set; }

		public string UserName { get; set; }

		public UserRole UserRole { get; set; }
	}
}
