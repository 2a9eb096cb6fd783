/*
 * Entity Framework mapping that links automation runs to their action runs.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketAutomationRunConfiguration : EntityTypeConfiguration<AutomationRun>
    {
        public TicketAutomationRunConfiguration()
        {
            // An action run may lack a run, but deleting a run deletes its action runs.
            this.HasMany(ar => ar.ActionRuns).WithOptional(a => a.AutomationRun).WillCascadeOnDelete();
        }
    }
}
