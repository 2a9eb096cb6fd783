/*
 * Department keyed by a string id, unlike the Guid keys used elsewhere.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Department
	{
		public string Id { get; set; }

		public string Name { get; set; }
	}
}
