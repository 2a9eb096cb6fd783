/*
 * Turns ticket events and user group domain events into TicketMetricEventOrigin objects that
 * record why a metric event happened. Create(TicketEvent) switches on the event's Type tag and
 * casts to the matching concrete event class, so the tag and the runtime class must agree or the
 * cast throws InvalidCastException. Create(IDomainEvent) tests the runtime type for the two user
 * group events and loads the user and group through the injected service and repository before
 * building the origin. CreateNullOrigin gives the builder an origin for events with no source.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.Users.Groups;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class TicketMetricEventOriginFactory : ITicketMetricEventOriginFactory
    {
        /// <summary>
        /// Both dependencies are used only by the two user group origins.
        /// </summary>
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        private readonly IUserService _userService;

        public TicketMetricEventOriginFactory(IUserService userService, ILocalUserGroupRepository localUserGroupRepository)
        {
            _userService = userService;
            _localUserGroupRepository = localUserGroupRepository;
        }

        /// <summary>
        /// A null event fails when its Type is read; any Type without a case below throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TicketMetricEventOrigin Create(TicketEvent sourceTicketEvent)
        {
            switch (sourceTicketEvent.Type)
            {
                case TicketEventType.AssigneeChanged:
                {
                    // Every ticket event case passes the cast event unchanged to a private
                    // wrapper, which hands it to the origin's constructor.
                    return CreateTicketAssigneeChangedOrigin((TicketAssigneeChangedEvent)sourceTicketEvent);
                }
                case TicketEventType.CategoryChanged:
                {
                    return CreateTicketCategoryChangedOrigin((TicketCategoryChangedEvent)sourceTicketEvent);
                }
                case TicketEventType.CommentAdded:
                {
                    return CreateTicketCommentAddedOrigin((TicketCommentAddedEvent)sourceTicketEvent);
                }
                case TicketEventType.Created:
                {
                    return CreateTicketCreatedOrigin((TicketCreatedEvent)sourceTicketEvent);
                }
                case TicketEventType.TicketDeleted:
                {
                    return CreateTicketDeletedOrigin((TicketDeletedEvent)sourceTicketEvent);
                }
                case TicketEventType.PriorityChanged:
                {
                    return CreateTicketPriorityChangedOrigin((TicketPriorityChangedEvent)sourceTicketEvent);
                }
                case TicketEventType.RequesterChanged:
                {
                    // RequesterChanged maps to TicketRequestorChangedOrigin through the wrapper of
                    // the same spelling.
                    return CreateTicketRequestorChangedOrigin((TicketRequesterChangedEvent)sourceTicketEvent);
                }
                case TicketEventType.StatusChanged:
                {
                    return CreateTicketStatusChangedOrigin((TicketStatusChangedEvent)sourceTicketEvent);
                }
                default:
                {
                    // No parameter name or message is given, so the exception does not say which
                    // event type was unsupported.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Type patterns also match subclasses of these events; the added check runs before the
        /// removed check.
        /// </summary>
        public TicketMetricEventOrigin Create(HelpDesk.Domain.Model.EventBus.IDomainEvent domainEvent)
        {
            if (domainEvent is UserAddedToUserGroup userAddedToUserGroup)
            {
                return CreateUserAddedToUserGroupOrigin(userAddedToUserGroup);
            }

            if (domainEvent is UserRemovedFromUserGroup userRemovedFromUserGroup)
            {
                return CreateUserRemovedFromUserGroupOrigin(userRemovedFromUserGroup);
            }

            // Any other domain event ends here, and so does null, because a type pattern never
            // matches null.
            throw new ArgumentOutOfRangeException("Not suported domin event");
        }

        /// <summary>
        /// Returns a new instance on each call rather than a shared one.
        /// </summary>
        public TicketMetricEventOrigin CreateNullOrigin()
        {
            return new NullEventOrigin();
        }

        private TicketMetricEventOrigin CreateTicketAssigneeChangedOrigin(
            TicketAssigneeChangedEvent sourceTicketEvent)
        {
            return new TicketAssigneeChangedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketCategoryChangedOrigin(
            TicketCategoryChangedEvent ticketCategoryChangedEvent)
        {
            return new TicketCategoryChangedOrigin(ticketCategoryChangedEvent);
        }

        private TicketMetricEventOrigin CreateTicketCommentAddedOrigin(
            TicketCommentAddedEvent sourceTicketEvent)
        {
            return new TicketCommentAddedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketCreatedOrigin(
            TicketCreatedEvent sourceTicketEvent)
        {
            return new TicketCreatedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketDeletedOrigin(
            TicketDeletedEvent sourceTicketEvent)
        {
            return new TicketDeletedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketPriorityChangedOrigin(
            TicketPriorityChangedEvent sourceTicketEvent)
        {
            return new TicketPriorityChangedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketRequestorChangedOrigin(
            TicketRequesterChangedEvent sourceTicketEvent)
        {
            return new TicketRequestorChangedOrigin(sourceTicketEvent);
        }

        private TicketMetricEventOrigin CreateTicketStatusChangedOrigin(
            TicketStatusChangedEvent sourceTicketEvent)
        {
            return new TicketStatusChangedOrigin(sourceTicketEvent);
        }

        /// <summary>
        /// User and group are loaded by id when the origin is created, so the origin holds the
        /// objects as they are at that moment.
        /// </summary>
        private TicketMetricEventOrigin CreateUserAddedToUserGroupOrigin(
            UserAddedToUserGroup domainEvent)
        {
            var user = _userService.Get(domainEvent.UserId);
            var userGroup = _localUserGroupRepository.Get(domainEvent.UserGroupId);
            return new UserAddedToUserGroupOrigin(user, userGroup);
        }

        /// <summary>
        /// Mirrors the added case, loading the same two objects for the removal origin.
        /// </summary>
        private TicketMetricEventOrigin CreateUserRemovedFromUserGroupOrigin(
            UserRemovedFromUserGroup domainEvent)
        {
            var user = _userService.Get(domainEvent.UserId);
            var userGroup = _localUserGroupRepository.Get(domainEvent.UserGroupId);
            return new UserRemovedFromUserGroupOrigin(user, userGroup);
        }
    }
}
