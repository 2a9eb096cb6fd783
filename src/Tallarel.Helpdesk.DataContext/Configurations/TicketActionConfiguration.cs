/*
 * Maps the listed automation action subclasses into one table for the whole hierarchy, told apart
 * by a "type" discriminator column whose value is the class name. A saved row is loaded as the
 * subclass whose value matches its type column, so changing one of these values stops rows already
 * saved with the old value from loading as that subclass.
 */
using Tallarel.Helpdesk.Automations.Tickets;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketActionConfiguration : EntityTypeConfiguration<Action>
    {
        public TicketActionConfiguration()
        {
            Map<SetTicketStatusAction>(conf => conf.Requires("type").HasValue("SetTicketStatusAction"));
            Map<SetTicketPriorityAction>(conf => conf.Requires("type").HasValue("SetTicketPriorityAction"));
            Map<SetTicketCategoryAction>(conf => conf.Requires("type").HasValue("SetTicketCategoryAction"));
            Map<SetTicketRelatedDeviceAction>(conf => conf.Requires("type").HasValue("SetTicketRelatedDeviceAction"));
            Map<ExtendTicketSubjectAction>(conf => conf.Requires("type").HasValue("ExtendTicketSubjectAction"));
            Map<AddInternalCommentToTicketAction>(conf => conf.Requires("type").HasValue("AddInternalCommentToTicketAction"));
            Map<SendTicketEmailNotificationAction>(conf => conf.Requires("type").HasValue("SendTicketEmailNotificationAction"));
        }
    }
}
