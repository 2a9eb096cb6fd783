/*
 * Configures the origin records that TicketMetricEvents point to: the base type is keyed by Id,
 * and each subtype has optional links to the record it came from. Every link is one-way, since
 * WithMany() names no back-collection. Every link also cascades on delete, so removing a source
 * ticket event, free work day, week-day hours record, user or group deletes its origins. Through
 * TicketMetricEventConfiguration, that deletion also removes the events that reference those
 * origins. The subtypes configure only their own navigations.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.DataContext.Configurations.TicketMetricEvents
{
    public class TicketMetricEventOriginConfiguration : EntityTypeConfiguration<TicketMetricEventOrigin>
    {
        public TicketMetricEventOriginConfiguration()
        {
            // Only the key is set on the base type; the subtypes below share it.
            HasKey(e => e.Id); 
        }
    }

    public class TicketCreatedOriginConfiguration : EntityTypeConfiguration<TicketCreatedOrigin>
    {
        public TicketCreatedOriginConfiguration()
        {
            // Deleting the ticket-created event removes this origin row.
            HasOptional(e => e.TicketCreatedEvent).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class FreeWorkDayStartedOriginConfiguration : EntityTypeConfiguration<FreeWorkDayStartedOrigin>
    {
        public FreeWorkDayStartedOriginConfiguration()
        {
            HasOptional(e => e.FreeWorkDayStarted).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class FreeWorkDayFinishedOriginConfiguration : EntityTypeConfiguration<FreeWorkDayFinishedOrigin>
    {
        public FreeWorkDayFinishedOriginConfiguration()
        {
            HasOptional(e => e.FreeWorkDayFinished).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class WorkingWeekDayStartedOriginConfiguration : EntityTypeConfiguration<WeekWorkDayStartedOrigin>
    {
        public WorkingWeekDayStartedOriginConfiguration()
        {
            HasOptional(e => e.WeekDayWorkHoursStarted).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class WorkingWeekDayFinishedOriginConfiguration : EntityTypeConfiguration<WeekWorkDayFinishedOrigin>
    {
        public WorkingWeekDayFinishedOriginConfiguration()
        {
            HasOptional(e => e.WeekDayWorkHoursFinished).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class TicketCategoryChangedOriginConfiguration : EntityTypeConfiguration<TicketCategoryChangedOrigin>
    {
        public TicketCategoryChangedOriginConfiguration()
        {
            HasOptional(e => e.TicketCategoryChangedEvent).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class TicketPriorityChangedOriginConfiguration : EntityTypeConfiguration<TicketPriorityChangedOrigin>
    {
        public TicketPriorityChangedOriginConfiguration()
        {
            HasOptional(e => e.TicketPriorityChangedEvent).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class TicketAssigneeChangedOriginConfiguration : EntityTypeConfiguration<TicketAssigneeChangedOrigin>
    {
        public TicketAssigneeChangedOriginConfiguration()
        {
            HasOptional(e => e.TicketAssigneeChangedEvent).WithMany().WillCascadeOnDelete(true);
        }
    }

    public class UserAddedToUserGroupOriginConfiguration : EntityTypeConfiguration<UserAddedToUserGroupOrigin>
    {
        public UserAddedToUserGroupOriginConfiguration()
        {
            // There are two independent cascades here: deleting either the target group or the
            // added user deletes this origin.
            HasOptional(e => e.ToUserGroup).WithMany().WillCascadeOnDelete(true);
            HasOptional(e => e.UserAdded).WithMany().WillCascadeOnDelete(true);
        }
    }
}
