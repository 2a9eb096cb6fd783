/*
 * Stores the departments held in a related-device department condition's Argument in the join
 * table TicketRelatedDeviceDepartmentViewCondition. Column ViewConditions.Id holds the condition,
 * and the column Department.Id, named in the singular, holds each department. Departments have no
 * navigation back.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketRelatedDeviceDepartmentViewConditionConfiguration : EntityTypeConfiguration<TicketRelatedDeviceDepartmentViewCondition>
	{
		public TicketRelatedDeviceDepartmentViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany().Map(m =>
			{
				m.MapRightKey("Department.Id");
				m.MapLeftKey("ViewConditions.Id");
				m.ToTable("TicketRelatedDeviceDepartmentViewCondition");
			});
		}
	}
}
