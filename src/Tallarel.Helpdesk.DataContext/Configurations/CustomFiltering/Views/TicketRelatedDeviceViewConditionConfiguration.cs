/*
 * Stores the devices held in a related-device condition's Argument in the join table
 * TicketRelatedDeviceViewCondition. Column ViewConditions.Id holds the condition and Devices.Id
 * holds each device. Devices keep no navigation back to conditions.
 */
using System.Data.Entity.ModelConfiguration;

using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views
{
	public class TicketRelatedDeviceViewConditionConfiguration : EntityTypeConfiguration<TicketRelatedDeviceViewCondition>
	{
		public TicketRelatedDeviceViewConditionConfiguration()
		{
			this.HasMany(e => e.Argument).WithMany().Map(m =>
			{
				m.MapRightKey("Devices.Id");
				m.MapLeftKey("ViewConditions.Id");
				m.ToTable("TicketRelatedDeviceViewCondition");
			});
		}
	}
}
