/*
 * Maps a domain record of why a ticket's service-level timing changed onto the web model that
 * matches its kind. Callers use the public interface method, which reads EventOriginType and casts
 * the record to its concrete class so that a dedicated overload handles it. All but the null
 * overload first reload the record through the refresh service and then copy its Id, its type and
 * the data of its related event. Users are converted with ToRest, while groups, priorities,
 * categories, free days and weekly work hours go through the presenters passed to the constructor.
 * Some origin kinds share one output class and differ only in the copied EventOriginType.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketMetricEventPresenters
{
    /// <summary>
    /// Converts each domain origin of a service-level timing change into its web model. The base
    /// record is dispatched on EventOriginType to one overload per concrete origin class.
    /// </summary>
    public class TicketMetricEventOriginPresenter : IPresenter<TicketMetricEventOrigin, 
        RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin>
    {

        /// <summary>
        /// Related entities are converted by injected presenters so their output matches the shape
        /// they have elsewhere in the web interface. The refresh service loads each origin again
        /// before it is read.
        /// </summary>
        public TicketMetricEventOriginPresenter(IPresenter<UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter, 
                                                IPresenter<Priority, RestModels.Resources.Priorities.Priority> priorityPresenter, 
                                                IPresenter<Category,RestModels.Resources.Categories.Category> categoryPresenter,
                                                IPresenter<FreeWorkDay, RestModels.Resources.ServiceLevelAgreements.FreeWorkDay> freeWorkDayPresenter,
                                                IPresenter<WeekDayWorkHours, RestModels.Resources.ServiceLevelAgreements.WeekDayWorkHours> weekDaysPresenter,
                                                ITicketMetricEventOriginRefreshService eventOriginRefreshService)
        {
            // None of these arguments is checked for null here. A missing dependency only shows up
            // later, as a NullReferenceException in the first overload that uses it, so a
            // constructor call that succeeds does not prove the presenter is usable.
            _userGroupPresenter = userGroupPresenter;
            _priorityPresenter = priorityPresenter;
            _categoryPresenter = categoryPresenter;
            _freeWorkDayPresenter = freeWorkDayPresenter;
            _weekDaysPresenter = weekDaysPresenter;
            _eventOriginRefreshService = eventOriginRefreshService;
        }

        /// <summary>
        /// This is the interface entry point and the only method that accepts the base type.
        /// Reading EventOriginType on a null argument throws before any case is chosen, so a null
        /// record never reaches an overload.
        /// </summary>
        public RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(TicketMetricEventOrigin presentable)
        {
            // The cast in each case picks the matching private overload at compile time. Without
            // it, the call would bind back to this method and recurse forever. Each cast also
            // assumes EventOriginType matches the runtime class; if they disagree, it throws
            // InvalidCastException before any refresh.
            switch (presentable.EventOriginType)
            {
                // The null kind goes to the one overload that skips the refresh service, so
                // presenting it costs no reload.
                case TicketMetricEventOriginType.Null:
                    return Present((NullEventOrigin) presentable);
                case TicketMetricEventOriginType.TicketCreated:
                    return Present((TicketCreatedOrigin) presentable);
                case TicketMetricEventOriginType.FreeWorkDayStarted:
                    return Present((FreeWorkDayStartedOrigin) presentable);
                case TicketMetricEventOriginType.FreeWorkDayFinished:
                    return Present((FreeWorkDayFinishedOrigin)presentable);
                case TicketMetricEventOriginType.WorkingWeekDayStarted:
                    return Present((WeekWorkDayStartedOrigin) presentable);
                case TicketMetricEventOriginType.WorkingWeekDayFinished:
                    return Present((WeekWorkDayFinishedOrigin)presentable);
                case TicketMetricEventOriginType.TicketCategoryChanged:
                    return Present((TicketCategoryChangedOrigin)presentable);
                case TicketMetricEventOriginType.TicketPriorityChanged:
                    return Present((TicketPriorityChangedOrigin)presentable);
                case TicketMetricEventOriginType.TicketAssigneeChanged:
                    return Present((TicketAssigneeChangedOrigin)presentable);
                case TicketMetricEventOriginType.TicketRequesterChanged:
                    // The enum member, the domain class and the output class do not share one
                    // spelling here: Requester, Requestor and then Requester again. A search by a
                    // single spelling will miss part of this path.
                    return Present((TicketRequestorChangedOrigin) presentable);
                case TicketMetricEventOriginType.UserAddedToUserGroup:
                    return Present((UserAddedToUserGroupOrigin)presentable);
                case TicketMetricEventOriginType.UserRemovedFromUserGroup:
                    return Present((UserRemovedFromUserGroupOrigin)presentable);
                case TicketMetricEventOriginType.TicketStatusChanged:
                    return Present((TicketStatusChangedOrigin)presentable);
                case TicketMetricEventOriginType.TicketCommentAdded:
                    return Present((TicketCommentAddedOrigin)presentable);
                // Any origin type without a case here, including a newly added enum member, is
                // rejected rather than returned half-filled. A new type needs both a case and its
                // own overload.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one is public. Any caller holding a value statically
        /// typed as TicketCommentAddedOrigin binds here directly, bypasses the switch, and still
        /// gets the refresh step.
        /// </summary>
        public RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            TicketCommentAddedOrigin ticketCommentAddedOrigin)
        {
            // Every overload replaces its argument with the refreshed record before reading from
            // it, so nested events, users, groups and calendar entries come from the refreshed
            // copy. The cast back assumes the refresh service returns the same concrete class it
            // was given; any other class throws InvalidCastException.
            ticketCommentAddedOrigin =
                (TicketCommentAddedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketCommentAddedOrigin);

            // Only the Id of the comment event is sent, not its contents, as text made by
            // ToString, like every Id in this class. After the refresh, TicketCommentAddedEvent
            // must be loaded, or reading its Id throws a NullReferenceException.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketCommentAddedOrigin
            {
                Id = ticketCommentAddedOrigin.Id.ToString(),
                EventOriginType = ticketCommentAddedOrigin.EventOriginType,
                TicketCommentAddedId = ticketCommentAddedOrigin.TicketCommentAddedEvent.Id.ToString()
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(TicketStatusChangedOrigin ticketStatusChangedOrigin)
        {
            // The status event is read from the refreshed record, the same as in every other
            // overload that reloads.
            ticketStatusChangedOrigin =
                (TicketStatusChangedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketStatusChangedOrigin);

            // GetValueOrDefault turns a missing status into the default value of its type instead
            // of null. A client therefore cannot tell an absent old or new status apart from a
            // status that really holds that default value.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketStatusChangedOrigin
            {
                Id = ticketStatusChangedOrigin.Id.ToString(),
                EventOriginType = ticketStatusChangedOrigin.EventOriginType,
                NewStatus = ticketStatusChangedOrigin.TicketStatusChangedEvent.NewStatus.GetValueOrDefault(),
                OldStatus = ticketStatusChangedOrigin.TicketStatusChangedEvent.OldStatus.GetValueOrDefault()
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            UserRemovedFromUserGroupOrigin userRemovedFromUserGroupOrigin)
        {
            // The refreshed record supplies both the removed user and the group, so the two come
            // from the same reload.
            userRemovedFromUserGroupOrigin=
                    (UserRemovedFromUserGroupOrigin) _eventOriginRefreshService.RefreshTicketMetricEventOrigin(
                        userRemovedFromUserGroupOrigin);
            // UserRemoved is converted with ToRest and no null-conditional operator, unlike the
            // assignee overload. What happens for a missing user therefore depends on ToRest. The
            // group goes through the injected group presenter so it has the same shape as groups
            // elsewhere.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.UserRemovedFromUserGroupOrigin
            {
                Id = userRemovedFromUserGroupOrigin.Id.ToString(),
                EventOriginType = userRemovedFromUserGroupOrigin.EventOriginType,
                UserRemoved = userRemovedFromUserGroupOrigin.UserRemoved.ToRest(),
                FromUserGroup = _userGroupPresenter.Present(userRemovedFromUserGroupOrigin.FromUserGroup),
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            UserAddedToUserGroupOrigin userAddedToUserGroupOrigin)
        {
            // This mirrors the removal overload, with UserAdded and ToUserGroup in place of
            // UserRemoved and FromUserGroup.
            userAddedToUserGroupOrigin =
                (UserAddedToUserGroupOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(
                    userAddedToUserGroupOrigin);
            // As in the removal case, no null-conditional operator guards UserAdded, so the result
            // for a missing user depends on ToRest.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.UserAddedToUserGroupOrigin
            {
                Id = userAddedToUserGroupOrigin.Id.ToString(),
                EventOriginType = userAddedToUserGroupOrigin.EventOriginType,
                UserAdded = userAddedToUserGroupOrigin.UserAdded.ToRest(),
                ToUserGroup = _userGroupPresenter.Present(userAddedToUserGroupOrigin.ToUserGroup),
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            TicketRequestorChangedOrigin ticketRequestorChangedOrigin)
        {
            // The requester event is reached through TicketRequesterChangedEvent on the refreshed
            // record. That event must be loaded, or reading either requester throws a
            // NullReferenceException.
            ticketRequestorChangedOrigin =
             (TicketRequestorChangedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketRequestorChangedOrigin);
            // Requesters are sent in their plain ToRest form, while assignees are also passed
            // through AsUserExtended. The two user fields therefore have different output shapes.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketRequesterChangedOrigin
            {
                Id = ticketRequestorChangedOrigin.Id.ToString(),
                EventOriginType = ticketRequestorChangedOrigin.EventOriginType,
                NewRequester = ticketRequestorChangedOrigin.TicketRequesterChangedEvent.NewRequester.ToRest(),
                OldRequester = ticketRequestorChangedOrigin.TicketRequesterChangedEvent.OldRequester.ToRest(),
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            TicketAssigneeChangedOrigin ticketAssigneeChangedOrigin)
        {
            // The assignee overload is the only one here that expects a related user to be
            // missing.
            ticketAssigneeChangedOrigin = 
                (TicketAssigneeChangedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketAssigneeChangedOrigin);
            // The null-conditional operator stops the whole chain. For example, if OldAssignee is
            // null, neither ToRest nor AsUserExtended is called and OldAssignee in the output is
            // null. A non-null assignee goes through both calls and comes out in the extended user
            // form.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketAssigneeChangedOrigin
            {
                Id = ticketAssigneeChangedOrigin.Id.ToString(),
                EventOriginType = ticketAssigneeChangedOrigin.EventOriginType,
                NewAssignee = ticketAssigneeChangedOrigin.TicketAssigneeChangedEvent.NewAssignee?.ToRest().AsUserExtended(),
                OldAssignee = ticketAssigneeChangedOrigin.TicketAssigneeChangedEvent.OldAssignee?.ToRest().AsUserExtended()
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            TicketPriorityChangedOrigin ticketPriorityChangedOrigin)
        {
            // Both priorities come from the same reloaded event, so the old and new values are
            // read from one consistent copy.
            ticketPriorityChangedOrigin = 
                (TicketPriorityChangedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketPriorityChangedOrigin);
            // The old and new priorities each go through the injected priority presenter, one call
            // per field. A missing priority is handled however that presenter handles null,
            // because no check is made here.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketPriorityChangedOrigin
            {
                Id = ticketPriorityChangedOrigin.Id.ToString(),
                EventOriginType = ticketPriorityChangedOrigin.EventOriginType,
                NewPriority = _priorityPresenter.Present(ticketPriorityChangedOrigin.TicketPriorityChangedEvent.NewPriority),
                OldPriority = _priorityPresenter.Present(ticketPriorityChangedOrigin.TicketPriorityChangedEvent.OldPriority)
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(
            TicketCategoryChangedOrigin ticketCategoryChangedOrigin)
        {
            // As with priorities, the category event is taken from the refreshed record, never
            // from the argument the caller passed in.
            ticketCategoryChangedOrigin = 
                (TicketCategoryChangedOrigin) _eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketCategoryChangedOrigin);
            // The two categories are presented separately by the injected category presenter.
            // Nothing here checks for null, so a missing old or new category is passed to that
            // presenter as it is.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketCategoryChangedOrigin
            {
                Id = ticketCategoryChangedOrigin.Id.ToString(),
                EventOriginType = ticketCategoryChangedOrigin.EventOriginType,
                NewCategory = _categoryPresenter.Present(ticketCategoryChangedOrigin.TicketCategoryChangedEvent.NewCategory),
                OldCategory = _categoryPresenter.Present(ticketCategoryChangedOrigin.TicketCategoryChangedEvent.OldCategory)
                
            };

        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(WeekWorkDayFinishedOrigin weekWorkDayFinishedOrigin)
        {
            // After the refresh, WeekDayWorkHoursFinished must be loaded. It is handed to the
            // weekly-hours presenter, and how that presenter treats null is up to it.
            weekWorkDayFinishedOrigin =
                (WeekWorkDayFinishedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(
                    weekWorkDayFinishedOrigin);
            // Start and end of a weekly work day share one output shape, WeekWorkDayOrigin. Only
            // EventOriginType tells them apart, so it must be copied along with the hours.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.WeekWorkDayOrigin
            {
                Id = weekWorkDayFinishedOrigin.Id.ToString(),
                EventOriginType = weekWorkDayFinishedOrigin.EventOriginType,
                WeekDayWorkHours = _weekDaysPresenter.Present(weekWorkDayFinishedOrigin.WeekDayWorkHoursFinished)
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin Present(WeekWorkDayStartedOrigin weekWorkDayStaredOrigin)
        {
            // The parameter keeps the spelling weekWorkDayStaredOrigin. It is reassigned to the
            // refreshed copy before anything is read from it.
            weekWorkDayStaredOrigin =
                (WeekWorkDayStartedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(
                    weekWorkDayStaredOrigin);
            // This overload reads WeekDayWorkHoursStarted, while the finished overload reads
            // WeekDayWorkHoursFinished. Swapping the two would report the wrong day's hours under
            // a correct EventOriginType.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.WeekWorkDayOrigin
            {
                Id = weekWorkDayStaredOrigin.Id.ToString(),
                EventOriginType = weekWorkDayStaredOrigin.EventOriginType,
                WeekDayWorkHours = _weekDaysPresenter.Present(weekWorkDayStaredOrigin.WeekDayWorkHoursStarted)
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(FreeWorkDayFinishedOrigin freeWorkDayFinishedOrigin)
        {
            // The cast after the refresh relies on the service returning a
            // FreeWorkDayFinishedOrigin. Any other class throws InvalidCastException before an
            // output is built.
            freeWorkDayFinishedOrigin =
                (FreeWorkDayFinishedOrigin)
                _eventOriginRefreshService.RefreshTicketMetricEventOrigin(freeWorkDayFinishedOrigin);
            // Start and end of a free day also share one output shape, FreeWorkDayOrigin, and
            // EventOriginType is what separates them. This overload reads FreeWorkDayFinished,
            // while the started overload reads FreeWorkDayStarted.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.FreeWorkDayOrigin
            {
                Id = freeWorkDayFinishedOrigin.Id.ToString(),
                EventOriginType = freeWorkDayFinishedOrigin.EventOriginType,
                FreeWorkDay = _freeWorkDayPresenter.Present(freeWorkDayFinishedOrigin.FreeWorkDayFinished)
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(FreeWorkDayStartedOrigin freeWorkDayStartedOrigin)
        {
            // This is the same pattern as the finished overload. The refreshed record must carry
            // FreeWorkDayStarted for the free-day presenter to convert.
            freeWorkDayStartedOrigin =
                (FreeWorkDayStartedOrigin)
                _eventOriginRefreshService.RefreshTicketMetricEventOrigin(freeWorkDayStartedOrigin);
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.FreeWorkDayOrigin
            {
                Id = freeWorkDayStartedOrigin.Id.ToString(),
                EventOriginType = freeWorkDayStartedOrigin.EventOriginType,
                FreeWorkDay = _freeWorkDayPresenter.Present(freeWorkDayStartedOrigin.FreeWorkDayStarted)
            };
        }

        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(TicketCreatedOrigin ticketCreatedOrigin)
        {
            // The ticket Id sits two levels down, in TicketCreatedEvent and then Ticket. Both must
            // be loaded on the refreshed record, or building the output throws a
            // NullReferenceException.
            ticketCreatedOrigin =
                (TicketCreatedOrigin)_eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketCreatedOrigin);
            // Only the new ticket's Id is sent, as text, and not the ticket itself. A client has
            // to fetch the ticket separately if it needs more than its identity.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketCreatedOrigin
            {
                Id = ticketCreatedOrigin.Id.ToString(),
                EventOriginType = ticketCreatedOrigin.EventOriginType,
                TicketId = ticketCreatedOrigin.TicketCreatedEvent.Ticket.Id.ToString()
            };

        }

        /// <summary>
        /// This is the only overload that does not call the refresh service. Only the Id and the
        /// type are copied, because a null origin has no related event to load.
        /// </summary>
        private RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin 
            Present(NullEventOrigin nullOrigin)
        {
            // The output is the NullOrigin web class, so clients still get a typed record with an
            // Id for this kind rather than a missing origin.
            return new RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.NullOrigin
            {
                Id = nullOrigin.Id.ToString(),
                EventOriginType = nullOrigin.EventOriginType
            };
        }


        /// <summary>
        /// These readonly references are set once in the constructor and are the class's only
        /// state. Each Present call depends only on its argument and on what these dependencies
        /// return.
        /// </summary>
        private readonly IPresenter<UserGroup, RestModels.Resources.Users.UserGroup> _userGroupPresenter;
        private readonly IPresenter<Priority, RestModels.Resources.Priorities.Priority> _priorityPresenter;
        private readonly IPresenter<Category, RestModels.Resources.Categories.Category>_categoryPresenter;
        private readonly IPresenter<FreeWorkDay, RestModels.Resources.ServiceLevelAgreements.FreeWorkDay> 
                                                                                                    _freeWorkDayPresenter;
        private readonly IPresenter<WeekDayWorkHours, RestModels.Resources.ServiceLevelAgreements.WeekDayWorkHours>
                                                                                                    _weekDaysPresenter;
        /// <summary>
        /// The refresh service is called once per presented record by every overload except the
        /// null one. Its return value replaces the argument before any field is read.
        /// </summary>
        private readonly ITicketMetricEventOriginRefreshService _eventOriginRefreshService;
    }
}
