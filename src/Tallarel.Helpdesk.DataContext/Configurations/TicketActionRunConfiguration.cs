/*
 * Entity Framework mapping that gives action runs optional links to a ticket event and an
 * automation action.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    /// <summary>
    /// Configures delete behaviour for <see cref="AutomationActionRun"/> entities
    /// </summary>
    public class TicketActionRunConfiguration : EntityTypeConfiguration<AutomationActionRun>
    {
        public TicketActionRunConfiguration()
        {
            // Deleting a ticket event deletes the action runs that point at it.
            this.HasOptional(ar => ar.TicketEvent).WithMany().WillCascadeOnDelete(true);
            // Deleting an automation action likewise deletes its recorded runs.
            this.HasOptional(ar => ar.AutomationAction).WithMany().WillCascadeOnDelete(true);
        }
    }
}
