/*
 * Reads departments from the device context. Get and GetAll hide soft-deleted rows (Deleted set),
 * while GetWithDeleted, GetAllWithDeleted and TryGet also return them.
 */
using System.Linq;

using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.HelpDesk.Domain;

using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.DevicesAndDepartments.Departments
{
	internal class DepartmentRepository : IDepartmentRepository, IDepartmentRepositoryWithDeleted
	{
		private readonly IDeviceContext _context;
		private readonly IEventBus _eventBus;

		public DepartmentRepository(IDeviceContext context, IEventBus eventBus)
		{
			this._context = context;  
			this._eventBus = eventBus;
		}

		public Department Get(int pKey)
		{
			var department = _context.Departments.Find(pKey);
			// A soft-deleted department is reported as not found, the same as a missing key.
			if (department == null || department.Deleted)
				throw new NotFoundException<Department>();

			return department;
		}

		public Department GetWithDeleted(int pKey)
		{
			var department = _context.Departments.Find(pKey);
			if (department == null)
				throw new NotFoundException<Department>();

			return department;
		}

		public IQueryable<Department> GetAll()
		{
			// Builds on GetAllWithDeleted and sorts by Id, so callers get a fixed order.
			return GetAllWithDeleted().Where(x => !x.Deleted).OrderBy(x => x.Id);
		}

		public IQueryable<Department> GetAllWithDeleted()
		{
			return _context.Departments;
		}
		
		
		/// <summary>
		/// Unlike Get, this does not check Deleted, so a soft-deleted department comes back with
		/// true. Only a missing key gives false and a null out value.
		/// </summary>
		public bool TryGet(int departmentId, out Department department)
		{
			department = _context.Departments.Find(departmentId);
			if (department == null)
				return false;
			return true;
		}
	}
}
