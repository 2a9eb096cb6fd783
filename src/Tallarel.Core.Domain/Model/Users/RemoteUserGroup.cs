/*
 * Holds one group's fields as a settable data model with no behaviour; MemberOf holds ids only and
 * stays null unless assigned, and IdSupervisor may be null.
 */
using System.Collections.Generic;

namespace Tallarel.Core.Domain.Model.Users
{
  /// <summary>
  /// RemoteUserGroup
  /// </summary> 
	public class RemoteUserGroup {
		public string Description { get; set; }
		public int Id { get; set; }
		public int? IdSupervisor { get; set; }
		public bool IsImportedFromActiveDirectory { get; set; }
		public IEnumerable<int> MemberOf { get; set; }
		public string Name { get; set; }
		public bool SupervisorAccessToActivity { get; set; }
	}

}
