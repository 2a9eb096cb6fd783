/*
 * Wires the help-desk event handlers into a Castle Windsor container and gives an event-bus host
 * the container-backed operations it needs. The constructor walks a fixed list of handler
 * registrations, each pairing a handler type with a HandlerGroup. It registers every listed type
 * with a scoped lifestyle, then scans one assembly for sequence elements and registers those the
 * same way. At run time a host opens a scope with BeginScope, resolves a persistence context, and
 * narrows its stored handler events to one group with GetHandlerQuery. It then resolves handler
 * instances by type and logs failures through LogException. All of these share the single
 * container passed to the constructor, so handlers and the context resolved in one scope share
 * that scope's instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.HelpDesk.Handle.DomainEvents.Settings;
using Tallarel.HelpDesk.Handle.DomainEvents.Tickets.Approval;
using Tallarel.Helpdesk.Handlers.Absences;
using Tallarel.Helpdesk.Handlers.Articles;
using Tallarel.Helpdesk.Handlers.Automations;
using Tallarel.Helpdesk.Handlers.Categories;
using Tallarel.Helpdesk.Handlers.CustomFieldForm;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.AssigneeFilter;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.CategoryFilter;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.DepartmentFilter;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.PriorityFilter;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.UserFilter;
using Tallarel.Helpdesk.Handlers.CustomFiltering.GlobalViews;
using Tallarel.Helpdesk.Handlers.CustomFiltering.UserCustomFiltering;
using Tallarel.Helpdesk.Handlers.CustomFiltering.Views;
using Tallarel.Helpdesk.Handlers.DepartmentsAndDevices;
using Tallarel.Helpdesk.Handlers.Emails;
using Tallarel.Helpdesk.Handlers.Emails.Automations;
using Tallarel.Helpdesk.Handlers.Emails.Users;
using Tallarel.Helpdesk.Handlers.FileStreams;
using Tallarel.Helpdesk.Handlers.FreeWorkDays;
using Tallarel.Helpdesk.Handlers.GeneralNotifications.Absences;
using Tallarel.Helpdesk.Handlers.GeneralNotifications.Automations;
using Tallarel.Helpdesk.Handlers.GeneralNotifications.Errors;
using Tallarel.Helpdesk.Handlers.GeneralNotifications.Tickets;
using Tallarel.Helpdesk.Handlers.GeneralNotifications.Watchers;
using Tallarel.Helpdesk.Handlers.Labels;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.Notifications;
using Tallarel.Helpdesk.Handlers.Priorities;
using Tallarel.Helpdesk.Handlers.RoomMembers;
using Tallarel.Helpdesk.Handlers.RoomMessages;
using Tallarel.Helpdesk.Handlers.Rooms;
using Tallarel.Helpdesk.Handlers.Sagas;
using Tallarel.Helpdesk.Handlers.TicketAssignment;
using Tallarel.Helpdesk.Handlers.Tickets;
using Tallarel.Helpdesk.Handlers.UserTicketVisibilitySettings;
using Tallarel.Helpdesk.Handlers.Users;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using NLog;
using ILogger = NLog.ILogger;

namespace Tallarel.HelpDesk.Infra.EventBus
{
    /// <summary>
    /// Implements the bootstrapper contract for HandlerEvent records grouped by HandlerGroup. The
    /// same enum tags each registration in HandlersRegistrations and filters the stored events in
    /// GetHandlerQuery. A handler tagged SignalR is therefore tied to the set of events a host
    /// reads when it queries the SignalR group.
    /// </summary>
    public class HandlersHostBootstrapper : IBootstrapper<HandlerEvent, HandlerGroup>
    {
        /// <summary>
        /// The one container every member works through. The constructor adds registrations to it,
        /// so the caller's container is changed, not copied. BeginScope,
        /// CreateEventsPersistenceContext and ResolveHandler all resolve from it afterwards.
        /// </summary>
        private readonly IWindsorContainer _container;

        /// <summary>
        /// Performs all registration once, at construction, so an instance is fully usable as soon
        /// as it exists. Castle Windsor names a component by its full type name by default and
        /// rejects a second component with the same name. A handler type listed twice, or listed
        /// here and also caught by the assembly scan below, makes construction fail with a
        /// registration exception.
        /// </summary>
        public HandlersHostBootstrapper(IWindsorContainer container)
        {
            // Stored before the loop because the loop and the scan below register into this same
            // field.
            _container = container;
            // Reads the property, which builds a fresh array on this access. Registration
            // therefore covers exactly the entries present when the object is constructed.
            foreach (var handlerRegistration in HandlersRegistrations)
            {
                // Scoped lifestyle means Windsor hands out one instance per open scope and
                // releases it when that scope is disposed. Resolving a scoped component with no
                // active scope fails in Windsor, so ResolveHandler has to run inside a BeginScope
                // block. Only the handler type itself is registered as the service, so lookups
                // must use that concrete type, as ResolveHandler's callers pass it.
                _container.Register(Component.For(handlerRegistration.HandlerType).LifestyleScoped());
            }
            // Scans the assembly that defines the open generic ISequenceElement<> and registers
            // every class in it that implements that interface. Because of WithService.Self, each
            // class is registered under its own concrete type, not under ISequenceElement<T>.
            // Resolving by the interface does not find them through this registration. Like the
            // handlers, they are scoped and need an open scope to resolve.
            _container.Register(Classes.FromAssembly(typeof(ISequenceElement<>).Assembly).BasedOn(typeof(ISequenceElement<>)).WithService.Self().LifestyleScoped());
        }

        /// <summary>
        /// The list that drives both the constructor's registration and the group tagging. The
        /// array's element type is the non-generic HandlerRegistration, while the property exposes
        /// IEnumerable of HandlerRegistration&lt;HandlerGroup&gt;. This relies on IEnumerable
        /// covariance over that element type. Adding a handler here is enough to make the container
        /// able to resolve it.
        /// </summary>
        public IEnumerable<HandlerRegistration<HandlerGroup>> HandlersRegistrations
        {
            // Returns a new array on every get, so callers can't alter the list seen by the
            // constructor or by later callers. The first two entries use the generic form, which
            // names both the handler type and the event it handles. All other entries pass only
            // the handler type through typeof. Each entry's second argument picks the group. For
            // example, SendEmailOnUserActivated is tagged EmailNotification, so it belongs with
            // events read by GetHandlerQuery for EmailNotification. Entries such as
            // DeleteAbsenceOnUserMerged are written with their namespace, which picks that exact
            // type where the short name alone could match more than one imported namespace.
            get { return new HandlerRegistration[]
            {
                new HandlerRegistration<SettingsValueChangedEventHandler, SettingsValueChanged>(HandlerGroup.Default),
                
                #region Repackaged handlers
                  
                new HandlerRegistration<TicketApprovePathEventHandler, Tallarel.Helpdesk.Tickets.DomainEvents.TicketApprovePathEvent>(HandlerGroup.Notifications),

                new HandlerRegistration(typeof(DeleteAbsence_AfterAbsentUserDeleted), HandlerGroup.Default), 
                new HandlerRegistration(typeof(DeleteAbsenceOnUserDegradated), HandlerGroup.Default),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketRemoved), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketWatcherAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketWatcherRemoved), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnVncSessionStarted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnCategoryAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnCategoryUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnCategoryRemoved), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnPriorityAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnPriorityUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnPriorityRemoved), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnLabelAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnLabelUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnLabelDeleted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnArticleAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnArticleUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnArticleDeleted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(DeleteAttachmentsOnArticleDeleted), HandlerGroup.Default),
                new HandlerRegistration(typeof(NotifyViaSignalROnAutomationAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnAutomationUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnAutomationDeleted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketAssignmentAdded), HandlerGroup.SignalR), 
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketAssignmentUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketAssignmentDeleted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketLinkChanged), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(RunTicketAssignmentOnAutomationOnCreateFinished), HandlerGroup.Automation),
                new HandlerRegistration(typeof(RunAutomationOnTicketAdded), HandlerGroup.Automation),
                new HandlerRegistration(typeof(RunAutomationOnTicketUpdated), HandlerGroup.Automation),
                new HandlerRegistration(typeof(RemoveTicketAssignmentOnUserRemoved), HandlerGroup.Default),
                new HandlerRegistration(typeof(DeleteTicketLinksOnTicketRemoved), HandlerGroup.Default),
                new HandlerRegistration(typeof(UpdateNotificationOnTicketRemoved), HandlerGroup.Default),
                new HandlerRegistration(typeof(AddLinkOnTicketMerged), HandlerGroup.Default),
                new HandlerRegistration(typeof(ProcessTicketsOnUserMerged), HandlerGroup.Default),
                new HandlerRegistration(typeof(Tallarel.Helpdesk.Handlers.Absences.DeleteAbsenceOnUserMerged), HandlerGroup.Default), 
                new HandlerRegistration(typeof(RemoveUserCustomFilteringOnUserMerged), HandlerGroup.Default), 
                new HandlerRegistration(typeof(RemoveFilterOnUserAccountMerged), HandlerGroup.Default),
                new HandlerRegistration(typeof(Tallarel.Helpdesk.Handlers.Users.RemoveUserFromChatRoomsOnUserAccountMerged), HandlerGroup.Default), 
                new HandlerRegistration(typeof(UpdateUserStatusesOnUsersRefreshed), HandlerGroup.Default),
                new HandlerRegistration(typeof(UpdateUserStatusesOnNVisionDisconnected), HandlerGroup.Default),
                new HandlerRegistration(typeof(NotifyViaSignalROnUserAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnUserUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnRoomAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnDeviceUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnRoomMemberAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(CreateFileTransferMessageOnStartFileTransfer), HandlerGroup.Default),
                new HandlerRegistration(typeof(NotifyViaSignalROnFileStreamUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnAbsenceStarted), HandlerGroup.SignalR), 
                new HandlerRegistration(typeof(NotifyViaSignalROnAbsenceEnded), HandlerGroup.SignalR), 
                new HandlerRegistration(typeof(NotifyViaSignalROnUserMerged), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(CreatePrivateConversationStatusOnNewMessageAdded), HandlerGroup.Chat),
                new HandlerRegistration(typeof(CreateRoomConversationStatusOnRoomUpdatedForNVision), HandlerGroup.Chat),
                new HandlerRegistration(typeof(CreateRoomConversationStatusOnMessageAddedToRoomForNVision), HandlerGroup.Chat),
                new HandlerRegistration(typeof(MarkAllMessagesAsReadOnUserRemoved), HandlerGroup.Chat),
                new HandlerRegistration(typeof(MarkPrevMessageAsReadOnPrivateMessageRead), HandlerGroup.Chat),
                new HandlerRegistration(typeof(MarkPrevMessageAsReadOnRoomMessageRead), HandlerGroup.Chat),
                new HandlerRegistration(typeof(RemoveUserFromChatRoomsOnUserRemoved), HandlerGroup.Chat),
                new HandlerRegistration(typeof(AddUserCustomFilteringOnAgentOrAdminAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveUserCustomFilteringOnAgentOrAdminRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(UpdateUserCustomFilteringOnUserPromoted), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnPriorityAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnPriorityRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnCategoryAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnUserDegraded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnCategoryRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnAgentOrAdminAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnAgentOrAdminRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnUserEnabled), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnUserDisabled), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnUserPromoted), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddViewOnAbsenceStarted), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveViewOnAbsenceEnded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnDepartmentAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnDepartmentRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnUserAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnTicketAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddFilterOnTicketUpdated), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnUserRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveFilterOnUserMerged), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddGlobalViewsOnUserPromoted), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddGlobalViewsOnAdminAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddGlobalViewsOnAgentAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(UpdateUserGlobalViewsOnGlobalViewUpdated), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddAgentsGlobalViewsOnNewGlobalViewAggregatorAdded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveGlobalViewsOnUserRemoved), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(RemoveGlobalViewsOnAdminDegraded), HandlerGroup.CustomFiltering),
                new HandlerRegistration(typeof(AddDefaultTicketVisibilitySettingsOnUserAdded), HandlerGroup.Default),
                new HandlerRegistration(typeof(AddDefaultTicketVisibilityConditionsOnUserRoleChanged), HandlerGroup.Default),
                new HandlerRegistration(typeof(RemoveTicketVisibilitySettingsOnUserRemoved), HandlerGroup.Default),
                new HandlerRegistration(typeof(SendEmailOnUserActivated), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailToUserOnUserRegistered), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailToAdminOnUserRegistered), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailOnPasswordResetRequested), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailAfterProblemReported), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailOnAutomationActionWithFooter), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(SendEmailOnAutomationAction), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketAssignmentSuccessful), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketAssigneeSet), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketAssigneeChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketAssigneeRemoved), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketRequesterChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketStatusChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketCommentAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketCategoryChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketPriorityChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketSubjectChanged), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAbsenceAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAbsenceEnded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAbsenceRemoved), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAbsenceStarted), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAbsenceUpdated), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsOnMessageFromAddressMatchingMultipleUsers), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsOnMessageFromUnknownUser), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsOnMessageFromDisabledOrNotActivatedUser), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterAutomationActionFailed), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketWatcherAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(AddNotificationsAfterTicketWatcherRemoved), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnNotificationAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnNotificationRead), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnNotificationNotRead), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaCourierOnNotificationAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaCourierOnNotificationRead), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaCourierOnTicketRemoved), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(CheckSlaOnUserAddedToUserGroup), HandlerGroup.ServiceLevelAgreement),
                new HandlerRegistration(typeof(CheckSLAOnUserRemovedFromUserGroup), HandlerGroup.ServiceLevelAgreement),
                new HandlerRegistration(typeof(FreeWorkDayAddedHandler), HandlerGroup.Default),
                new HandlerRegistration(typeof(FreeWorkDayUpdatedHandler), HandlerGroup.Default),
                new HandlerRegistration(typeof(FreeWorkDayRemovedHandler), HandlerGroup.Default),
                new HandlerRegistration(typeof(CheckSLAOnFreeWorkDayAdded), HandlerGroup.Default),
                new HandlerRegistration(typeof(CheckSLAOnFreeWorkDayRemoved), HandlerGroup.Default),
                new HandlerRegistration(typeof(CheckSlaOnFreeWorkDayUpdated), HandlerGroup.Default),
                new HandlerRegistration(typeof(ScheduleWorkingWeekHours), HandlerGroup.Default),
                new HandlerRegistration(typeof(ScheduleWorkingWeekHoursOfSingleDay), HandlerGroup.Default),
                new HandlerRegistration(typeof(TicketUpdatedSequenceHandler), HandlerGroup.ServiceLevelAgreement),  
                new HandlerRegistration(typeof(TicketAddedSequenceHander), HandlerGroup.ServiceLevelAgreement), 
                new HandlerRegistration(typeof(TicketCommentAddedSequenceHandler), HandlerGroup.ServiceLevelAgreement),
                new HandlerRegistration(typeof(CheckSLAMetricRunningOnTicketRemoved), HandlerGroup.ServiceLevelAgreement), 
                new HandlerRegistration(typeof(SetMainOverRunEventOnNewMetricEventHandler), HandlerGroup.ServiceLevelAgreement), 
                new HandlerRegistration(typeof(NotifyViaSignalROnCustomFieldFormAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnCustomFieldFormRemoved), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnCustomFieldFormUpdated), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(NotifyViaSignalROnTicketVisibilitySettingsChanged), HandlerGroup.SignalR), 
                new HandlerRegistration(typeof(NotifyViaCourierOnNewMessageAdded), HandlerGroup.Notifications), 
                new HandlerRegistration(typeof(NotifyViaCourierOnMessageRead), HandlerGroup.Notifications), 
                new HandlerRegistration(typeof(NotifyViaCourierOnRoomMessageRead), HandlerGroup.Notifications), 
                new HandlerRegistration(typeof(NotifyViaCourierOnRoomUpdated), HandlerGroup.Notifications), 

                #endregion
            };}
        }

        /// <summary>
        /// Opens the container scope a host uses for one unit of event processing. The returned
        /// handle must be disposed to end the scope; disposing it releases the scoped handlers and
        /// sequence elements resolved inside it.
        /// </summary>
        public IDisposable BeginScope()
        {
            // The scope has to exist before the next line resolves anything. Otherwise the context
            // below would not come from this scope, and scoped components resolved later would
            // have no scope to live in.
            var disposable = _container.BeginScope();
            // Resolved inside the new scope, so SetJob is applied to the instance this scope gets
            // back from the container. Handlers later resolved in the same scope that also receive
            // IOriginCoreContext get whatever instance the container's registration gives for this
            // scope.
            _container.Resolve<IOriginCoreContext>().SetJob();
            // Hands the scope to the caller rather than disposing it here. Everything resolved
            // between this return and the caller's dispose belongs to this scope.
            return disposable;
        }

        /// <summary>
        /// Gives the host the store that holds pending handler events. Its result is what
        /// GetHandlerQuery takes as its context argument.
        /// </summary>
        public IEventsPersistenceContext<HandlerEvent, HandlerGroup> CreateEventsPersistenceContext()
        {
            // Resolved fresh from the container on each call. The instance returned depends
            // entirely on how that service is registered in the same container, so calling it
            // inside an open scope keeps it tied to that scope's lifetime rules.
            return _container.Resolve<IEventsPersistenceContext<HandlerEvent,HandlerGroup>>();
        }

        /// <summary>
        /// Builds, but does not run, the query for one group's events. Because the result is an
        /// IQueryable, nothing is read until the caller enumerates it. The context passed in has to
        /// stay undisposed until then.
        /// </summary>
        public IQueryable<HandlerEvent> GetHandlerQuery(IEventsPersistenceContext<HandlerEvent, HandlerGroup> context, HandlerGroup group)
        {
            // Keeps only events whose Group equals the requested one. Asking for
            // ServiceLevelAgreement returns the events stored under that group and none tagged
            // Default or Notifications. A group with no stored events yields an empty sequence
            // rather than null.
            return context.HandlerEvents.Where(evnt => evnt.Group == group);
        }

        /// <summary>
        /// The single error sink the host uses for failures during event handling. It has no return
        /// value and does not rethrow, so the caller decides whether processing continues.
        /// </summary>
        public void LogException(Exception ex)
        {
            // Asks NLog for the logger named "EventBus" on each call; NLog keeps loggers by name,
            // so repeated calls reach the same logger. The exception is written at Error level.
            // Where it ends up depends on the NLog rules configured for that logger name.
            LogManager.GetLogger("EventBus").Error(ex);
        }

        /// <summary>
        /// Turns a handler type from HandlersRegistrations into a live instance for the current
        /// scope. The return type is object, so the caller casts or invokes it without compile-time
        /// checking of the handler's type.
        /// </summary>
        public object ResolveHandler(Type handlerType)
        {
            // Works only for types the constructor registered, meaning listed handlers or classes
            // caught by the ISequenceElement<> scan. Windsor throws for a type it has no component
            // for. With the scoped lifestyle, two calls with the same type inside one scope return
            // the same instance, and a call outside any scope fails.
            return _container.Resolve(handlerType);
        }
    }
}
