/*
 * Read contract for departments. It adds to the shared reading interfaces a TryGet that reports a
 * missing key with false rather than an exception.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Departments
{
	public interface IDepartmentRepository : IReadingAllRepository<int, Department>, IReadingRepository<int, Department>
	{
		bool TryGet(int departmentId, out Department department);
	}
}
