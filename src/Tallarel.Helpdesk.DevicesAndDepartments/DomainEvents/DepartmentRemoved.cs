/*
 * Domain event carrying the id and name of a removed department, serialized as a data contract
 * whose member order is fixed by the Order values.
 */
using System.Runtime.Serialization;

using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents
{
	[DataContract(IsReference = true)]
	public class DepartmentRemoved : IDomainEvent
	{
		public DepartmentRemoved() { }

		public DepartmentRemoved(int departmentId, string name)
		{
			Id = departmentId;
			Name = name;
		}

		[DataMember(Order = 1)]
		public int Id { get; set; }

		[DataMember(Order = 2)]
		public string Name { get; set; }
	}
}
