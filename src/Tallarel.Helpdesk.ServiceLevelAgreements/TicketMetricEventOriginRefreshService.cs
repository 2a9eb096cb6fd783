/*
 * Reloads a ticket metric event origin from the service-level-agreement context and returns a new
 * object of the same concrete origin subtype, built from the stored values. The public method
 * switches on the origin's EventOriginType, casts the argument to the matching subclass and hands
 * it to a private overload chosen at compile time by that parameter type. Each overload queries
 * TicketMetricEventOrigins by Id, keeps only rows of its subtype, and projects Id, EventOriginType
 * and that subtype's own event or calendar values. It then passes those values to the subtype's
 * constructor and sets Id and EventOriginType on the result. The injected context is the only
 * state the methods share.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
	/// <summary>
	/// Keeps no state beyond the injected context; each refresh call issues its own query against
	/// it.
	/// </summary>
	public class TicketMetricEventOriginRefreshService : ITicketMetricEventOriginRefreshService
	{
		/// <summary>
		/// Source of the TicketMetricEventOrigins set that every private overload queries; it is
		/// set once in the constructor and never reassigned.
		/// </summary>
		private readonly IServiceLevelAgreementContext _serviceLevelAgreementContext;

		/// <summary>
		/// The context is stored as given with no null check, so a null context shows up only as a
		/// NullReferenceException on the first refresh of a non-Null origin.
		/// </summary>
		public TicketMetricEventOriginRefreshService(IServiceLevelAgreementContext serviceLevelAgreementContext)
		{
			_serviceLevelAgreementContext = serviceLevelAgreementContext;
		}

		/// <summary>
		/// The result has the same Id and concrete subtype as the argument but is a newly built
		/// instance, except for the Null type, where the argument itself comes back. A null
		/// argument fails on reading EventOriginType.
		/// </summary>
		public TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketMetricEventOrigin eventOrigin)
		{
			// The enum value picks the cast, so it must agree with the runtime type. An origin
			// whose EventOriginType says TicketStatusChanged but which is another subclass throws
			// InvalidCastException at the cast, before any query runs.
			switch (eventOrigin.EventOriginType)
			{
				// Null origins have no stored payload to reload, so they are returned unchanged
				// without touching the context.
				case TicketMetricEventOriginType.Null:
					return eventOrigin;
		        case TicketMetricEventOriginType.TicketCreated:
		            return RefreshTicketMetricEventOrigin((TicketCreatedOrigin) eventOrigin);
                case TicketMetricEventOriginType.FreeWorkDayStarted:
		            return RefreshTicketMetricEventOrigin((FreeWorkDayStartedOrigin) eventOrigin);
                case TicketMetricEventOriginType.FreeWorkDayFinished:
		            return RefreshTicketMetricEventOrigin((FreeWorkDayFinishedOrigin) eventOrigin);
                case TicketMetricEventOriginType.WorkingWeekDayStarted:
		            return RefreshTicketMetricEventOrigin((WeekWorkDayStartedOrigin) eventOrigin);
                case TicketMetricEventOriginType.WorkingWeekDayFinished:
		            return RefreshTicketMetricEventOrigin((WeekWorkDayFinishedOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketCategoryChanged:
		            return RefreshTicketMetricEventOrigin((TicketCategoryChangedOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketPriorityChanged:
		            return RefreshTicketMetricEventOrigin((TicketPriorityChangedOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketAssigneeChanged:
		            return RefreshTicketMetricEventOrigin((TicketAssigneeChangedOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketRequesterChanged:
		            // The requester enum member maps to the TicketRequestorChangedOrigin class,
		            // whose payload property is TicketRequesterChangedEvent.
		            return RefreshTicketMetricEventOrigin((TicketRequestorChangedOrigin) eventOrigin);
                case TicketMetricEventOriginType.UserAddedToUserGroup:
		            return RefreshTicketMetricEventOrigin((UserAddedToUserGroupOrigin) eventOrigin);
                case TicketMetricEventOriginType.UserRemovedFromUserGroup:
		            return RefreshTicketMetricEventOrigin((UserRemovedFromUserGroupOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketStatusChanged:
		            return RefreshTicketMetricEventOrigin((TicketStatusChangedOrigin) eventOrigin);
                case TicketMetricEventOriginType.TicketCommentAdded:
		            return RefreshTicketMetricEventOrigin((TicketCommentAddedOrigin) eventOrigin);
                // An EventOriginType with no case above ends here; supporting another origin type
                // means adding both a case and a matching private overload.
                default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Every private overload follows the pattern shown here for comment-added origins: query
		/// by Id, narrow to the subtype, project the fields the constructor needs, then rebuild.
		/// </summary>
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketCommentAddedOrigin eventOrigin)
		{
			// OfType drops the row if the stored origin with this Id is a different subtype, and
			// Single then throws InvalidOperationException. Single also throws if no row has the
			// Id, for example an origin not yet saved, or if more than one does. The Id test
			// appears in both Where and Single, so both must change together if the key changes.
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketCommentAddedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketCommentAddedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			// The event comes from the query result, not from the argument, so in-memory changes
			// to the argument's payload are not carried into the returned object.
			var refreshedEventOrigin = new TicketCommentAddedOrigin
				(
					refreshedEventOriginType.TicketCommentAddedEvent
				)
			{
				// Id and EventOriginType are copied from the stored row rather than the argument;
				// Id always equals the argument's Id because of the query filter.
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketStatusChangedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketStatusChangedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketStatusChangedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new TicketStatusChangedOrigin
				(
					refreshedEventOriginType.TicketStatusChangedEvent
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		/// <summary>
		/// Unlike the single-event overloads, user-group origins project two values, the user and
		/// the group, and both go to the constructor.
		/// </summary>
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(UserRemovedFromUserGroupOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<UserRemovedFromUserGroupOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.UserRemoved,
					e.FromUserGroup
				})
				.Single(e => e.Id == eventOrigin.Id);

			// Constructor order is the removed user first, then the group the user was removed
			// from.
			var refreshedEventOrigin = new UserRemovedFromUserGroupOrigin
				(
					refreshedEventOriginType.UserRemoved,
					refreshedEventOriginType.FromUserGroup
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(UserAddedToUserGroupOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<UserAddedToUserGroupOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.ToUserGroup,
					e.UserAdded
				})
				.Single(e => e.Id == eventOrigin.Id);

			// The constructor takes the added user first and the group second; the anonymous
			// projection lists them the other way round, which has no effect because its members
			// are read by name.
			var refreshedEventOrigin = new UserAddedToUserGroupOrigin
				(
					refreshedEventOriginType.UserAdded,
					refreshedEventOriginType.ToUserGroup
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketRequestorChangedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketRequestorChangedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketRequesterChangedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new TicketRequestorChangedOrigin
				(
					refreshedEventOriginType.TicketRequesterChangedEvent
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		/// <summary>
		/// The assignee, priority and category overloads differ only in the subtype filtered and
		/// the event property projected, so a change to one of them usually needs the same change
		/// in the others.
		/// </summary>
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketAssigneeChangedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketAssigneeChangedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketAssigneeChangedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new TicketAssigneeChangedOrigin
				(
					refreshedEventOriginType.TicketAssigneeChangedEvent
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketPriorityChangedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketPriorityChangedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketPriorityChangedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new TicketPriorityChangedOrigin
				(
					refreshedEventOriginType.TicketPriorityChangedEvent
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketCategoryChangedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<TicketCategoryChangedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.TicketCategoryChangedEvent
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new TicketCategoryChangedOrigin
				(
					refreshedEventOriginType.TicketCategoryChangedEvent
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		/// <summary>
		/// The overloads from here down rebuild working-day and free-day origins from their stored
		/// work-hours or free-day values instead of from a ticket event.
		/// </summary>
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(WeekWorkDayFinishedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<WeekWorkDayFinishedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.WeekDayWorkHoursFinished
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new WeekWorkDayFinishedOrigin
				(
					refreshedEventOriginType.WeekDayWorkHoursFinished
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(WeekWorkDayStartedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<WeekWorkDayStartedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.WeekDayWorkHoursStarted
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new WeekWorkDayStartedOrigin
				(
					refreshedEventOriginType.WeekDayWorkHoursStarted
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(FreeWorkDayFinishedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<FreeWorkDayFinishedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.FreeWorkDayFinished
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new FreeWorkDayFinishedOrigin
				(
					refreshedEventOriginType.FreeWorkDayFinished
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(FreeWorkDayStartedOrigin eventOrigin)
		{
			var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
				.Where(e => e.Id == eventOrigin.Id)
				.OfType<FreeWorkDayStartedOrigin>()
				.Select(e => new
				{
					e.Id,
					e.EventOriginType,
					e.FreeWorkDayStarted
				})
				.Single(e => e.Id == eventOrigin.Id);

			var refreshedEventOrigin = new FreeWorkDayStartedOrigin
				(
					refreshedEventOriginType.FreeWorkDayStarted
				)
			{
				Id = refreshedEventOriginType.Id,
				EventOriginType = refreshedEventOriginType.EventOriginType,
			};
			return refreshedEventOrigin;
		}
		/// <summary>
		/// Ticket-created origins reload their creation event the same way; like every overload,
		/// this one issues one query per call.
		/// </summary>
		private TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketCreatedOrigin eventOrigin)
        {
            var refreshedEventOriginType = _serviceLevelAgreementContext.TicketMetricEventOrigins
                .Where(e => e.Id == eventOrigin.Id)
                .OfType<TicketCreatedOrigin>()
                .Select(e => new
                {
                    e.Id,
                    e.EventOriginType,
                    e.TicketCreatedEvent
                })
                .Single(e => e.Id == eventOrigin.Id);

            var refreshedEventOrigin = new TicketCreatedOrigin
                (
                    refreshedEventOriginType.TicketCreatedEvent
                )
            {
                Id = refreshedEventOriginType.Id,
                EventOriginType = refreshedEventOriginType.EventOriginType,
            };
            // The result is typed as the base TicketMetricEventOrigin, so callers that need the
            // payload must cast it back, using EventOriginType to pick the subtype.
            return refreshedEventOrigin;
        }
	}
}
