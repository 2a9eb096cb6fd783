using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Departments
{
	/// <summary>
	/// Reads departments with the soft-deleted ones, e.g. to name them in reports on old tickets.
	/// </summary>
	public interface IDepartmentRepositoryWithDeleted : IReadingAllRepositoryWithDeleted<int, Department>
	{
		Department GetWithDeleted(int pKey);
	}
}
