/*
 * Maps all automation actions to one table and tells the nine listed subclasses apart by a string
 * in the "type" column. It also fixes the column names of the two subject properties and links
 * articles and attachments through join tables.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class AutomationActionConfiguration : EntityTypeConfiguration<AutomationAction>
    {
        public AutomationActionConfiguration()
        {
            // Neither link has a navigation back from the article or attachment, so each gets its
            // own join table and one article or file may serve many actions.
            HasMany(ar => ar.Articles).WithMany();
            HasMany(ar => ar.Attachments).WithMany();

            // The comment and email subjects keep separate columns, named here rather than left to
            // convention.
            Property(e => e.CommentSubject).HasColumnName("Subject");
            Property(e => e.EmailSubject).HasColumnName("Subject1");

            // Each subclass is stored with this string in the type column, and the same string is
            // how a row is read back as that class, so renaming one breaks existing rows.
            Map<SetTicketStatusAction>(e => e.Requires("type")
                                        .HasValue("SetTicketStatusAction"));
            Map<SetTicketPriorityAction>(e => e.Requires("type")
                                        .HasValue("SetTicketPriorityAction"));
            Map<SetTicketCategoryAction>(e => e.Requires("type")
                                        .HasValue("SetTicketCategoryAction"));
            Map<SetTicketRelatedDeviceAction>(e => e.Requires("type")
                                        .HasValue("SetTicketRelatedDeviceAction"));
            Map<ExtendTicketSubjectAction>(e => e.Requires("type")
                                        .HasValue("ExtendTicketSubjectAction"));
            Map<AddInternalCommentToTicketAction>(e => e.Requires("type")
                                        .HasValue("AddInternalCommentToTicketAction"));
            Map<AddPublicCommentToTicketAction>(e => e.Requires("type")
                                        .HasValue("AddPublicCommentToTicketAction"));
            Map<SendTicketEmailNotificationAction>(e => e.Requires("type")
                                        .HasValue("SendTicketEmailNotificationAction"));
            Map<AddTicketWatcherAction>(e => e.Requires("type")
                                        .HasValue("AddTicketWatcherAction"));
        }
    }
}
