/*
 * Maps the automation condition hierarchy onto a single table for Entity Framework, with a string
 * "type" column that tells the concrete ticket condition class of each row. On save, EF writes the
 * class's value into that column. On load, it reads the value back to decide which subclass to
 * create. The constructor holds the whole mapping.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Automations;
using DomainModelTicketConditions = Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;

namespace Tallarel.Helpdesk.DataContext.Configurations {
	/// <summary>
	/// Configures the AutomationCondition base entity. Each Map call below registers one derived
	/// class, so all of them share the base's table.
	/// </summary>
	public class TicketConditionConfiguration : EntityTypeConfiguration<AutomationCondition> {
		/// <summary>
		/// Each value here matches the short name of its class. It is stored as data, so renaming a
		/// value here stops existing rows that hold the old value from mapping to that class. Every
		/// value must also differ from the others, or EF cannot tell the classes apart.
		/// </summary>
		public TicketConditionConfiguration() {
			// Requires("type") names the discriminator column, and HasValue gives the string
			// stored for this class. For example, a SubjectCondition row is saved with type
			// "SubjectCondition".
			Map<DomainModelTicketConditions.SubjectCondition>(e => e.Requires("type").HasValue("SubjectCondition"));
			Map<DomainModelTicketConditions.DescriptionCondition>(e => e.Requires("type").HasValue("DescriptionCondition"));
			Map<DomainModelTicketConditions.PriorityCondition>(e => e.Requires("type").HasValue("PriorityCondition"));
			Map<DomainModelTicketConditions.CategoryCondition>(e => e.Requires("type").HasValue("CategoryCondition"));
			Map<DomainModelTicketConditions.RequesterCondition>(e => e.Requires("type").HasValue("RequesterCondition"));
			Map<DomainModelTicketConditions.RelatedDeviceCondition>(e => e.Requires("type").HasValue("RelatedDeviceCondition"));
			// Each "...Changed" class gets its own value, separate from its plain partner. A
			// SubjectChangedCondition row is stored as "SubjectChangedCondition" and is never read
			// back as a SubjectCondition.
			Map<DomainModelTicketConditions.SubjectChangedCondition>(e => e.Requires("type").HasValue("SubjectChangedCondition"));
			Map<DomainModelTicketConditions.StatusChangedCondition>(e => e.Requires("type").HasValue("StatusChangedCondition"));
			Map<DomainModelTicketConditions.PriorityChangedCondition>(e => e.Requires("type").HasValue("PriorityChangedCondition"));
			Map<DomainModelTicketConditions.CategoryChangedCondition>(e => e.Requires("type").HasValue("CategoryChangedCondition"));
			Map<DomainModelTicketConditions.RequesterChangedCondition>(e => e.Requires("type").HasValue("RequesterChangedCondition"));
			Map<DomainModelTicketConditions.RelatedDeviceChangedCondition>(e => e.Requires("type").HasValue("RelatedDeviceChangedCondition"));
			Map<DomainModelTicketConditions.PublicCommentAddedCondition>(e => e.Requires("type").HasValue("PublicCommentAddedCondition"));
			Map<DomainModelTicketConditions.LastUpdatedCondition>(e => e.Requires("type").HasValue("LastUpdatedCondition"));
			Map<DomainModelTicketConditions.RelatedDeviceDepartmentCondition>(e => e.Requires("type").HasValue("RelatedDeviceDepartmentCondition"));
			Map<DomainModelTicketConditions.UserRoleOnUpdateCondition>(e => e.Requires("type").HasValue("UserRoleOnUpdateCondition"));
			Map<DomainModelTicketConditions.InternalCommentAddedCondition>(e => e.Requires("type").HasValue("InternalCommentAddedCondition"));
			Map<DomainModelTicketConditions.TicketSourceCondition>(e => e.Requires("type").HasValue("TicketSourceCondition"));
			Map<DomainModelTicketConditions.TicketSourceChangedCondition>(e => e.Requires("type").HasValue("TicketSourceChangedCondition"));
			Map<DomainModelTicketConditions.AssigneeCondition>(e => e.Requires("type").HasValue("AssigneeCondition"));
			Map<DomainModelTicketConditions.AssigneeChangedCondition>(e => e.Requires("type").HasValue("AssigneeChangedCondition"));
			Map<DomainModelTicketConditions.StatusCondition>(e => e.Requires("type").HasValue("StatusCondition"));
			Map<DomainModelTicketConditions.UserTicketRoleCondition>(e => e.Requires("type").HasValue("UserTicketRoleCondition"));
			Map<DomainModelTicketConditions.RequesterGroupCondition>(e => e.Requires("type").HasValue("RequesterGroupCondition"));
			Map<DomainModelTicketConditions.RequesterGroupChangedCondition>(e => e.Requires("type").HasValue("RequesterGroupChangedCondition"));
			Map<DomainModelTicketConditions.AssigneeGroupCondition>(e => e.Requires("type").HasValue("AssigneeGroupCondition"));
			Map<DomainModelTicketConditions.AssigneeGroupChangedCondition>(e => e.Requires("type").HasValue("AssigneeGroupChangedCondition"));
			Map<DomainModelTicketConditions.ApprovalPathCondition>(e => e.Requires("type").HasValue("ApprovalPathCondition"));
			// A new condition subclass gets its stored type value only through a line added to
			// this list.
			Map<DomainModelTicketConditions.ApprovalPathChangedCondition>(e => e.Requires("type").HasValue("ApprovalPathChangedCondition"));
		}
	}
}
