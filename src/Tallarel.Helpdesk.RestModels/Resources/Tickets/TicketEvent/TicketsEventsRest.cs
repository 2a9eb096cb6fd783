/*
 * Defines one REST shape for each kind of ticket event, plus the extension methods that turn
 * domain events into those shapes. Each shape passes its own fixed TicketEventType to the
 * TicketEventRest base constructor, so the type tag is set when the object is created. Each ToRest
 * builds the matching shape, fills its own fields and hands it with the domain event to
 * TicketEventExtensions.ToBaseRest, whose result it returns. Nullable domain values are flattened
 * on the way: statuses and the link type become the enum default, and working times become -1.
 * Users are converted through their own ToRest.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketCreatedEventRest : TicketEventRest
    {
        /// <summary>
        /// Fixes the type to Created. Subject holds the subject as it was at creation, beside the
        /// base TicketSubject.
        /// </summary>
        public TicketCreatedEventRest() : base(TicketEventType.Created)
        {
        }

        public string Subject { get; set; }
    }

    /// <summary>
    /// Holds the assignee before and after the change, each converted from the domain user by that
    /// user's own ToRest in the mapping below.
    /// </summary>
    public class TicketAssigneeChangedEventRest : TicketEventRest
    {
        public TicketAssigneeChangedEventRest() : base(TicketEventType.AssigneeChanged)
        {
        }

        public User NewAssignee { get; set; }
        public User OldAssignee { get; set; }
    }

    /// <summary>
    /// Carries only the base fields, because the type alone says the ticket was deleted; its
    /// mapping passes no DTO at all.
    /// </summary>
    public class TicketDeletedEventRest : TicketEventRest
    {
        public TicketDeletedEventRest() : base(TicketEventType.TicketDeleted)
        {
        }
    }

    public class TicketStatusChangedEventRest : TicketEventRest
    {
        public TicketStatusChangedEventRest() : base(TicketEventType.StatusChanged)
        {
        }

        /// <summary>
        /// The mapping fills this with the enum default when the domain value is null.
        /// </summary>
        public TicketStatus NewStatus { get; set; }

        /// <summary>
        /// Filled the same way as NewStatus, so for a null domain status the client receives the
        /// enum default member, which is the same value a real default status would give.
        /// </summary>
        public TicketStatus OldStatus { get; set; }
    }

    public class TicketRequesterChangedEventRest : TicketEventRest
    {
        public TicketRequesterChangedEventRest() : base(TicketEventType.RequesterChanged)
        {
        }

        public User NewRequester { get; set; }

        public User OldRequester { get; set; }
    }

    /// <summary>
    /// Like the deleted and migrated events, this one has no fields of its own and is mapped from
    /// an empty instance.
    /// </summary>
    public class TicketStartedVncSessionEventRest : TicketEventRest
    {
        public TicketStartedVncSessionEventRest() : base(TicketEventType.VncSessionStarted)
        {
        }
    }

    public class TicketSubjectChangedEventRest : TicketEventRest
    {
        public TicketSubjectChangedEventRest() : base(TicketEventType.SubjectChanged)
        {
        }

        /// <summary>
        /// Both subjects are copied as plain strings with no conversion, so a null in the domain
        /// event stays null here.
        /// </summary>
        public string NewSubject { get; set; }
        public string OldSubject { get; set; }
    }

    public class TicketDescriptionChangedEventRest : TicketEventRest
    {
        public TicketDescriptionChangedEventRest() : base(TicketEventType.DescriptionChanged)
        {
        }

        public string NewDescription { get; set; }
        public string OldDescription { get; set; }
    }

    /// <summary>
    /// Has the same shape as TicketWatcherRemovedEventRest, and only the type passed to the base
    /// tells the two apart.
    /// </summary>
    public class TicketWatcherAddedEventRest : TicketEventRest
    {
        public TicketWatcherAddedEventRest() : base(TicketEventType.WatcherAdded)
        {
        }

        public User Watcher { get; set; }
    }

    public class TicketWatcherRemovedEventRest : TicketEventRest
    {
        public TicketWatcherRemovedEventRest() : base(TicketEventType.WatcherRemoved)
        {
        }

        public User Watcher { get; set; }
    }

    public class TicketWorkingTimeChangedEventRest : TicketEventRest
    {
        public TicketWorkingTimeChangedEventRest() : base(TicketEventType.WorkingTimeChanged)
        {
        }

        /// <summary>
        /// -1 stands for a missing working time, because the domain value is nullable.
        /// </summary>
        public long NewWorkingTime { get; set; }

        /// <summary>
        /// Follows the same -1 rule: an old working time of 90 stays 90, while a null old time
        /// becomes -1.
        /// </summary>
        public long OldWorkingTime { get; set; }
    }

    public class TicketMigratedEventRest : TicketEventRest
    {
        public TicketMigratedEventRest() : base(TicketEventType.Migrated)
        {
        }
    }

    public class TicketLinkChangedEventRest : TicketEventRest
    {
        public TicketLinkChangedEventRest() : base(TicketEventType.TicketLinkChanged)
        {
        }

        /// <summary>
        /// LinkType comes from the event, while TicketLinkType comes from the link itself; the two
        /// are filled separately.
        /// </summary>
        public LinkType LinkType { get; set; }
        /// <summary>
        /// Holds the link's Id in the string form that ToString gives it in the mapping.
        /// </summary>
        public string TicketLinkId { get; set; }
        public TicketLinkType TicketLinkType { get; set; }
        /// <summary>
        /// The Source and Target fields are flat copies of the two ends of the link, taken from
        /// TicketLink.Source and TicketLink.Target.
        /// </summary>
        public int SourceTicketDisplayId { get; set; }
        public string SourceTicketSubject { get; set; }
        public bool SourceTicketDeleted { get; set; }
        public int TargetTicketDisplayId { get; set; }
        public string TargetTicketSubject { get; set; }
        public bool TargetTicketDeleted { get; set; }
    }

    public static class TicketEventsExtensions
    {
        public static TicketCreatedEventRest ToRest(this TicketCreatedEvent @event)
        {
            // Subclass fields are set in the initializer first, then ToBaseRest adds the shared
            // ones and checks the type.
            return TicketEventExtensions.ToBaseRest(@event, new TicketCreatedEventRest()
            {
                Subject = @event.Subject,
            });
        }

        public static TicketDeletedEventRest ToRest(this TicketDeletedEvent @event)
        {
            // The type arguments are spelled out because no DTO is passed, so TDto cannot be
            // inferred.
            return TicketEventExtensions.ToBaseRest<TicketDeletedEvent, TicketDeletedEventRest>(@event);
        }

        public static TicketAssigneeChangedEventRest ToRest(this TicketAssigneeChangedEvent @event)
        {
            // Each domain user is converted with its own ToRest inside the initializer, before the
            // base fields are added.
            return TicketEventExtensions.ToBaseRest(@event, new TicketAssigneeChangedEventRest()
            {
                NewAssignee = @event.NewAssignee.ToRest(),
                OldAssignee = @event.OldAssignee.ToRest(),
            });
        }

        public static TicketStatusChangedEventRest ToRest(this TicketStatusChangedEvent e)
        {
            // GetValueOrDefault turns a null status into the enum's zero value instead of
            // throwing, as reading Value on a null would.
            return TicketEventExtensions.ToBaseRest(e, new TicketStatusChangedEventRest()
            {
                OldStatus = e.OldStatus.GetValueOrDefault(),
                NewStatus = e.NewStatus.GetValueOrDefault(),
            });
        }

        public static TicketRequesterChangedEventRest ToRest(this TicketRequesterChangedEvent @event)
        {
            return TicketEventExtensions.ToBaseRest(@event, new TicketRequesterChangedEventRest()
            {
                NewRequester = @event.NewRequester.ToRest(),
                OldRequester = @event.OldRequester.ToRest(),
            });
        }

        public static TicketStartedVncSessionEventRest ToRest(this TicketStartedVncSessionEvent @event)
        {
            // The type has no fields of its own, so an empty instance is passed and only the
            // shared fields that ToBaseRest adds end up filled.
            return TicketEventExtensions.ToBaseRest(@event, new TicketStartedVncSessionEventRest());
        }

        public static TicketSubjectChangedEventRest ToRest(this TicketSubjectChangedEvent e)
        {
            return TicketEventExtensions.ToBaseRest(e, new TicketSubjectChangedEventRest()
            {
                NewSubject = e.NewSubject,
                OldSubject = e.OldSubject,
            });
        }

        public static TicketDescriptionChangedEventRest ToRest(this TicketDescriptionChangedEvent e)
        {
            return TicketEventExtensions.ToBaseRest(e, new TicketDescriptionChangedEventRest()
            {
                NewDescription = e.NewDescription,
                OldDescription = e.OldDescription,
            });
        }


        public static TicketWatcherAddedEventRest ToRest(this TicketWatcherAddedEvent e)
        {
            // Watcher added and removed map the same way, each converting the single watcher user
            // with its own ToRest.
            return TicketEventExtensions.ToBaseRest(e, new TicketWatcherAddedEventRest()
            {
                Watcher = e.Watcher.ToRest()
            });
        }

        public static TicketWatcherRemovedEventRest ToRest(this TicketWatcherRemovedEvent e)
        {
            return TicketEventExtensions.ToBaseRest(e, new TicketWatcherRemovedEventRest()
            {
                Watcher = e.Watcher.ToRest()
            });
        }

        public static TicketWorkingTimeChangedEventRest ToRest(this TicketWorkingTimeChangedEvent e)
        {
            // The null-coalescing operator maps a missing time to -1, so a change from no time to
            // 30 comes out as OldWorkingTime -1 and NewWorkingTime 30.
            return TicketEventExtensions.ToBaseRest(e, new TicketWorkingTimeChangedEventRest()
            {
                NewWorkingTime = e.NewWorkingTime ?? -1,
                OldWorkingTime = e.OldWorkingTime ?? -1
            });
        }

        public static TicketMigratedEventRest ToRest(this TicketMigratedEvent @event)
        {
            return TicketEventExtensions.ToBaseRest(@event, new TicketMigratedEventRest());
        }


        public static TicketLinkChangedEventRest ToRest(this TicketLinkChangedEvent e)
        {
            // Fields are assigned after the base copy. Source, Target and TicketLink are
            // dereferenced, so none of them may be null.
            var rest = TicketEventExtensions.ToBaseRest(e, new TicketLinkChangedEventRest());
            // The link's Id is turned into its string form, and the link's own Type is copied as
            // is into TicketLinkType.
            rest.TicketLinkId = e.TicketLink.Id.ToString();
            rest.TicketLinkType = e.TicketLink.Type;
            // A null link type falls back to the enum default.
            rest.LinkType = e.LinkType.GetValueOrDefault();
            // The six endpoint fields copy the display id, subject and deleted flag from each end
            // in turn, source first and then target.
            rest.SourceTicketDisplayId = e.TicketLink.Source.DisplayId;
            rest.SourceTicketSubject = e.TicketLink.Source.Subject;
            rest.SourceTicketDeleted = e.TicketLink.Source.Deleted;
            rest.TargetTicketDisplayId = e.TicketLink.Target.DisplayId;
            rest.TargetTicketSubject = e.TicketLink.Target.Subject;
            rest.TargetTicketDeleted = e.TicketLink.Target.Deleted;
            return rest;
        }
    }
}
