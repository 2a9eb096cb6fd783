/*
 * Converts domain and application objects whose concrete class varies (conversations, private
 * messages, chat room events, ticket automation actions and conditions, ticket events) into the
 * matching REST resource classes. Each extension method on IPresenterFacade inspects the object,
 * by its runtime class or by a type enum it carries, and picks the concrete domain/resource type
 * pair to pass to the generic Present call; the specific result is returned as the shared base
 * resource type. Conditions are picked by two keys, the automation's trigger and the condition's
 * type enum, because the same enum value stands for different condition classes under different
 * triggers. Most ticket events skip the presenter and are converted with a ToRest extension. Every
 * method except PresentTicketEvent throws on input it does not recognise, so adding a new subtype
 * or enum value needs a new branch here.
 */
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.Exceptions;
using NotSupportedException = Tallarel.nVision.Web.Exceptions.NotSupportedException;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents.TicketAssets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;

namespace Tallarel.Helpdesk.RestApi
{
    /// <summary>
    /// Stateless dispatch helpers: every method reads only its arguments and the presenter facade,
    /// so they can be called in any order and from any caller that holds an IPresenterFacade.
    /// </summary>
    public static class PresentationExtensions
    {
        /// <summary>
        /// Picks the resource class from the conversation's runtime type: a PrivateConversation
        /// becomes a Chat.PrivateConversation resource and a RoomConversation a
        /// Chat.RoomConversation, both returned as the base Chat.Conversation.
        /// </summary>
        public static Tallarel.Helpdesk.RestModels.Resources.Chat.Conversation PresentLastConversation(this IPresenterFacade presenter, Tallarel.Helpdesk.Application.Chat.Conversation conversation)
        {
            // The checks run in order and the first match wins, so an object that is both a
            // private and a room conversation would be presented as private.
            if (conversation is Tallarel.Helpdesk.Application.Chat.PrivateConversation)
                return presenter.Present<Tallarel.Helpdesk.Application.Chat.PrivateConversation, RestModels.Resources.Chat.PrivateConversation>((Tallarel.Helpdesk.Application.Chat.PrivateConversation)conversation);

            if (conversation is Tallarel.Helpdesk.Application.Chat.RoomConversation)
                return presenter.Present<Tallarel.Helpdesk.Application.Chat.RoomConversation, RestModels.Resources.Chat.RoomConversation>((Tallarel.Helpdesk.Application.Chat.RoomConversation)conversation);

            // Reached for any other Conversation subclass and also for a null argument, since an
            // `is` test is false for null; callers get the typed ArgumentException rather than a
            // null result.
            throw new ArgumentException<Tallarel.Helpdesk.Application.Chat.Conversation>("Unsupported Conversation type");
        }

        /// <summary>
        /// Same runtime-type dispatch for private messages: a ConversationMessage is presented as
        /// the general Chat.Message resource and a FileTransferMessage as Chat.FileTransferMessage,
        /// both widened to Chat.PrivateMessage.
        /// </summary>
        public static RestModels.Resources.Chat.PrivateMessage PresentPrivateMessage(this IPresenterFacade presenter, Tallarel.Helpdesk.DomainModel.Chat.PrivateMessage privateMessage)
        {
            if (privateMessage is Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.ConversationMessage)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.ConversationMessage, RestModels.Resources.Chat.Message>((Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.ConversationMessage)privateMessage);

            if (privateMessage is Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.FileTransferMessage)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.FileTransferMessage, RestModels.Resources.Chat.FileTransferMessage>((Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages.FileTransferMessage)privateMessage);

            // Null and any other PrivateMessage subclass end here, so a new message kind needs its
            // own branch above.
            throw new ArgumentException<DomainModel.Chat.PrivateMessage>("Unsupported PrivateMessage type");
        }

        /// <summary>
        /// Tries the room event against nine event classes in turn and presents the first match as
        /// the resource class of the same name under RoomEvents. Because each `as` cast follows a
        /// successful `is` test on the same class, the value handed to Present is never null.
        /// </summary>
        public static RestModels.Resources.Chat.RoomEvent PresentRoomEvent(this IPresenterFacade presenter, DomainModel.Chat.RoomEvent @event)
        {
            // Order matters only if one event class derives from another: the first listed class
            // that matches wins, so a more derived class must be tested before its base.
            if (@event is IssueCreatedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueCreatedEvent, RestModels.Resources.Chat.RoomEvents.IssueCreatedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueCreatedEvent);
            
            if (@event is IssueResolvedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueResolvedEvent, RestModels.Resources.Chat.RoomEvents.IssueResolvedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueResolvedEvent);
            
            if (@event is IssueReopenEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueReopenEvent, RestModels.Resources.Chat.RoomEvents.IssueReopenEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueReopenEvent); 
            
            if (@event is IssueClosedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueClosedEvent, RestModels.Resources.Chat.RoomEvents.IssueClosedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.IssueClosedEvent);
            
            if (@event is MessageEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.MessageEvent, RestModels.Resources.Chat.RoomEvents.MessageEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.MessageEvent);
            
            if (@event is TitleChangedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.TitleChangedEvent, RestModels.Resources.Chat.RoomEvents.TitleChangedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.TitleChangedEvent);
            
            if (@event is ManagerChangedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.ManagerChangedEvent, RestModels.Resources.Chat.RoomEvents.ManagerChangedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.ManagerChangedEvent);
            
            if (@event is UserAddedEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.UserAddedEvent, RestModels.Resources.Chat.RoomEvents.UserAddedEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.UserAddedEvent);
            
            if (@event is UserLeftEvent)
                return presenter.Present<Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.UserLeftEvent, RestModels.Resources.Chat.RoomEvents.UserLeftEvent>(@event as Tallarel.Helpdesk.DomainModel.Chat.RoomEvents.UserLeftEvent);

            // Null events and room event classes not listed above are rejected here rather than
            // being presented as a bare RoomEvent.
            throw new ArgumentException<DomainModel.Chat.RoomEvent>("Unsupported RoomEvent type");
        }
        /// <summary>
        /// Dispatches on the action's TicketActionType rather than on its runtime class. The action
        /// must implement IActionType&lt;TicketActionType&gt;; otherwise the explicit cast throws
        /// InvalidCastException, and a null action gives a NullReferenceException when Type is
        /// read.
        /// </summary>
        public static Tallarel.Helpdesk.RestModels.Resources.Automation.Action PresentTicketAction(this IPresenterFacade presenter, AutomationAction action)
        {
            // The enum value must agree with the runtime class: with `as`, an action whose Type
            // says SetTicketStatus but whose class differs reaches Present as null instead of
            // failing here.
            switch (((IActionType<TicketActionType>)action).Type)
            {
                // The five set/extend actions share the single-value ActionWithArgument resource;
                // only the domain type argument differs.
                case TicketActionType.SetTicketStatus:
                    return presenter.Present<SetTicketStatusAction, ActionWithArgument>(action as SetTicketStatusAction);
                case TicketActionType.SetTicketPriority:
                    return presenter.Present<SetTicketPriorityAction, ActionWithArgument>(action as SetTicketPriorityAction);
                case TicketActionType.SetTicketCategory:
                    return presenter.Present<SetTicketCategoryAction, ActionWithArgument>(action as SetTicketCategoryAction);
                case TicketActionType.SetTicketRelatedDevice:
                    return presenter.Present<SetTicketRelatedDeviceAction, Tallarel.Helpdesk.RestModels.Resources.Automation.ActionWithArgument>(action as SetTicketRelatedDeviceAction);
                case TicketActionType.ExtendTicketSubject:
                    return presenter.Present<ExtendTicketSubjectAction, ActionWithArgument>(action as ExtendTicketSubjectAction);
                // Both comment actions produce Action<CommentArgument>, so the public and internal
                // forms are told apart only by the presenter chosen for each domain class.
                case TicketActionType.AddTicketInternalComment:
                    return presenter.Present<AddInternalCommentToTicketAction, RestModels.Resources.Automation.Action<CommentArgument>>(action as AddInternalCommentToTicketAction);
                case TicketActionType.AddTicketPublicComment:
                    return presenter.Present<AddPublicCommentToTicketAction, RestModels.Resources.Automation.Action<CommentArgument>>(action as AddPublicCommentToTicketAction);
                // Email notifications carry an EmailDataModel as their argument instead of a
                // simple value.
                case TicketActionType.SendEmailNotification:
                    return presenter.Present<SendTicketEmailNotificationAction, RestModels.Resources.Automation.Action<Tallarel.Helpdesk.RestModels.Resources.EmailDataModel>>(action as SendTicketEmailNotificationAction);
                case TicketActionType.AddTicketWatcher:
                    // Uses a direct cast instead of `as`, so a watcher action of the wrong class
                    // throws InvalidCastException here; its resource holds an array of REST users.
                    return presenter.Present<AddTicketWatcherAction, ActionWithArrayArgument<Tallarel.HelpDesk.Domain.Model.Users.Rest.User>>((AddTicketWatcherAction) action);
                default:
                    // Any TicketActionType value not listed, including an unset or out-of-range
                    // number, is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Chooses the condition class from two keys: the automation's trigger selects a family and
        /// the condition's TicketConditionType selects the class inside it. For example
        /// TicketSubject is presented as SubjectCondition under AfterCreation and OnSchedule but as
        /// SubjectChangedCondition under AfterUpdate. A null automation throws when its trigger is
        /// read.
        /// </summary>
        public static Tallarel.Helpdesk.RestModels.Resources.Automation.Condition PresentTicketCondition(this IPresenterFacade presenter, AutomationCondition condition, DomainModel.Automations.Automation automation)
        {
            // `as` leaves this null when the condition does not implement ITicketConditionType; it
            // is only dereferenced inside the three trigger branches, so another trigger reaches
            // the final throw without touching it.
            var ticketConditionType = condition as ITicketConditionType;
            // After-creation conditions test the ticket's state when it is created, so the plain
            // state forms are used, with two exceptions matched by runtime class below.
            if (automation.AutomationTrigger == AutomationTrigger.AfterCreation)
            {
                switch (ticketConditionType.Type)
                {
                    case TicketConditionType.TicketSubject:
                        return presenter.Present<SubjectCondition, SubjectConditionRest>(condition as SubjectCondition);
                    case TicketConditionType.TicketDescription:
                        return presenter.Present<DescriptionCondition, DescriptionConditionRest>(condition as DescriptionCondition);
                    case TicketConditionType.TicketPriority:
                        return presenter.Present<PriorityCondition, PriorityConditionRest>(condition as PriorityCondition);
                    case TicketConditionType.TicketCategory:
                        return presenter.Present<CategoryCondition, CategoryConditionRest>(condition as CategoryCondition);
                    case TicketConditionType.TicketRequester:
                        return presenter.Present<RequesterCondition, RequesterConditionRest>(condition as RequesterCondition);
                    case TicketConditionType.TicketRequesterGroup:
                        return presenter.Present<RequesterGroupCondition, RequesterGroupConditionRest>(condition as RequesterGroupCondition);
                    case TicketConditionType.TicketRelatedDevice:
                        return presenter.Present<RelatedDeviceCondition, RelatedDeviceConditionRest>(condition as RelatedDeviceCondition);
                    case TicketConditionType.TicketRelatedDeviceDepartment:
                        return presenter.Present<RelatedDeviceDepartmentCondition, RelatedDeviceDepartmentConditionRest>(condition as RelatedDeviceDepartmentCondition);
                    case TicketConditionType.TicketSource:
                        return presenter.Present<TicketSourceCondition, SourceConditionRest>(condition as TicketSourceCondition);
                    case TicketConditionType.TicketAssignee:
                        return presenter.Present<AssigneeCondition, AssigneeConditionRest>(condition as AssigneeCondition);
                    case TicketConditionType.TicketAssigneeGroup:
                        return presenter.Present<AssigneeGroupCondition, AssigneeGroupConditionRest>(condition as AssigneeGroupCondition);
                    // The approval automation the data initializer seeds holds the changed forms
                    // of the status and approval path conditions; they are presented as such.
                    case TicketConditionType.ApprovalPath when condition is ApprovalPathChangedCondition changed:
                        // The pattern variable already has the right type, so no further cast is
                        // needed before presenting.
                        return presenter.Present<ApprovalPathChangedCondition, ApprovalPathChangedConditionRest>(changed);
                    case TicketConditionType.TicketStatus when condition is StatusChangedCondition changed:
                        return presenter.Present<StatusChangedCondition, StatusChangedConditionRest>(changed);
                    // This unguarded label has to stay after the guarded ApprovalPath case; placed
                    // before it, it would take every ApprovalPath condition and the compiler
                    // rejects the guarded case as unreachable.
                    case TicketConditionType.ApprovalPath:
                        return presenter.Present<ApprovalPathCondition, ApprovalPathConditionRest>(condition as ApprovalPathCondition);
                    // A TicketStatus condition that is not a StatusChangedCondition, such as a
                    // plain StatusCondition, falls through to here and is rejected under this
                    // trigger, although OnSchedule presents that same class.
                    case TicketConditionType.TicketStatus:
                    case TicketConditionType.TicketPublicComment:
                    case TicketConditionType.TicketInternalComment:
                    case TicketConditionType.Updater:
                    case TicketConditionType.LastTicketUpdated:
                    case TicketConditionType.UpdaterTicketRole:
                        // This is the nVision NotSupportedException brought in by the alias, not
                        // System.NotSupportedException. It marks known types that do not apply to
                        // this trigger, whereas the default case marks values not handled at all.
                        throw new NotSupportedException();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // After-update conditions describe what an update changed, so most values map to the
            // Changed or Added classes and their Changed REST resources.
            if (automation.AutomationTrigger == AutomationTrigger.AfterUpdate)
            {
                switch (ticketConditionType.Type)
                {
                    case TicketConditionType.TicketSubject:
                        return presenter.Present<SubjectChangedCondition, SubjectChangedConditionRest>(condition as SubjectChangedCondition);
                    case TicketConditionType.TicketStatus:
                        return presenter.Present<StatusChangedCondition, StatusChangedConditionRest>(condition as StatusChangedCondition);
                    case TicketConditionType.TicketPriority:
                        return presenter.Present<PriorityChangedCondition, PriorityChangedConditionRest>(condition as PriorityChangedCondition);
                    case TicketConditionType.TicketCategory:
                        return presenter.Present<CategoryChangedCondition, CategoryChangedConditionRest>(condition as CategoryChangedCondition);
                    case TicketConditionType.TicketRequester:
                        return presenter.Present<RequesterChangedCondition, RequesterChangedConditionRest>(condition as RequesterChangedCondition);
                    case TicketConditionType.TicketRequesterGroup:
                        return presenter.Present<RequesterGroupChangedCondition, RequesterGroupChangedConditionRest>(condition as RequesterGroupChangedCondition);
                    case TicketConditionType.TicketRelatedDevice:
                        return presenter.Present<RelatedDeviceChangedCondition, RelatedDeviceChangedConditionRest>(condition as RelatedDeviceChangedCondition);
                    // Comment conditions are Added classes on the domain side but Changed
                    // resources on the REST side.
                    case TicketConditionType.TicketPublicComment:
                        return presenter.Present<PublicCommentAddedCondition, PublicCommentChangedConditionRest>(condition as PublicCommentAddedCondition);
                    case TicketConditionType.TicketInternalComment:
                        return presenter.Present<InternalCommentAddedCondition, InternalCommentChangedConditionRest>(condition as InternalCommentAddedCondition);
                    case TicketConditionType.TicketSource:
                        return presenter.Present<TicketSourceChangedCondition, SourceChangedConditionRest>(condition as TicketSourceChangedCondition);
                    // Updater and UpdaterTicketRole exist only under this trigger here: they test
                    // who made the update, through UserRoleOnUpdateCondition and
                    // UserTicketRoleCondition.
                    case TicketConditionType.Updater:
                        return presenter.Present<UserRoleOnUpdateCondition, UpdaterChangedConditionRest>(condition as UserRoleOnUpdateCondition);
                    case TicketConditionType.UpdaterTicketRole:
                        return presenter.Present<UserTicketRoleCondition, UpdaterTicketRoleChangedConditionRest>(condition as UserTicketRoleCondition);
                    case TicketConditionType.TicketAssignee:
                        return presenter.Present<AssigneeChangedCondition, AssigneeChangedConditionRest>(condition as AssigneeChangedCondition);
                    // Unlike AfterCreation, no guard is needed because
                    // ApprovalPathChangedCondition is the only form used for this trigger.
                    case TicketConditionType.ApprovalPath:
                        return presenter.Present<ApprovalPathChangedCondition, ApprovalPathChangedConditionRest>(condition as ApprovalPathChangedCondition);
                    case TicketConditionType.TicketAssigneeGroup:
                        return presenter.Present<AssigneeGroupChangedCondition, AssigneeGroupChangedConditionRest>(condition as AssigneeGroupChangedCondition);
                    // Description, related device department and LastUpdatedCondition have no
                    // update-time form here; an automation triggered by update that carries one of
                    // them cannot be presented.
                    case TicketConditionType.TicketDescription:
                    case TicketConditionType.TicketRelatedDeviceDepartment:
                    case TicketConditionType.LastTicketUpdated:
                        throw new NotSupportedException();
                    default:
                        // Values not named in any case of this switch are treated as out of range.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Scheduled automations check the ticket's current state, so they use the same plain
            // classes as AfterCreation, and also accept StatusCondition and LastUpdatedCondition.
            if (automation.AutomationTrigger == AutomationTrigger.OnSchedule)
            {
                switch (ticketConditionType.Type)
                {
                    case TicketConditionType.TicketSubject:
                        return presenter.Present<SubjectCondition, SubjectConditionRest>(condition as SubjectCondition);
                    case TicketConditionType.TicketStatus:
                        return presenter.Present<StatusCondition, StatusConditionRest>(condition as StatusCondition);
                    case TicketConditionType.TicketDescription:
                        return presenter.Present<DescriptionCondition, DescriptionConditionRest>(condition as DescriptionCondition);
                    case TicketConditionType.TicketPriority:
                        return presenter.Present<PriorityCondition, PriorityConditionRest>(condition as PriorityCondition);
                    case TicketConditionType.TicketCategory:
                        return presenter.Present<CategoryCondition, CategoryConditionRest>(condition as CategoryCondition);
                    case TicketConditionType.TicketRequester:
                        return presenter.Present<RequesterCondition, RequesterConditionRest>(condition as RequesterCondition);
                    case TicketConditionType.TicketRequesterGroup:
                        return presenter.Present<RequesterGroupCondition, RequesterGroupConditionRest>(condition as RequesterGroupCondition);
                    case TicketConditionType.TicketRelatedDevice:
                        return presenter.Present<RelatedDeviceCondition, RelatedDeviceConditionRest>(condition as RelatedDeviceCondition);
                    case TicketConditionType.TicketRelatedDeviceDepartment:
                        return presenter.Present<RelatedDeviceDepartmentCondition, RelatedDeviceDepartmentConditionRest>(condition as RelatedDeviceDepartmentCondition);
                    case TicketConditionType.TicketAssignee:
                        return presenter.Present<AssigneeCondition, AssigneeConditionRest>(condition as AssigneeCondition);
                    case TicketConditionType.TicketAssigneeGroup:
                        return presenter.Present<AssigneeGroupCondition, AssigneeGroupConditionRest>(condition as AssigneeGroupCondition);
                    case TicketConditionType.ApprovalPath:
                        return presenter.Present<ApprovalPathCondition, ApprovalPathConditionRest>(condition as ApprovalPathCondition);
                    case TicketConditionType.TicketSource:
                        return presenter.Present<TicketSourceCondition, SourceConditionRest>(condition as TicketSourceCondition);
                    case TicketConditionType.TicketPublicComment:
                    case TicketConditionType.Updater:
                    case TicketConditionType.TicketInternalComment:
                    case TicketConditionType.UpdaterTicketRole:
                        // Comment and updater conditions need an update to inspect, which a
                        // scheduled run does not have, so they are rejected under this trigger.
                        throw new NotSupportedException();
                    case TicketConditionType.LastTicketUpdated:
                        // LastTicketUpdated is presented under this trigger alone; the other two
                        // triggers reject it.
                        return presenter.Present<LastUpdatedCondition, LastTicketUpdatedConditionRest>(condition as LastUpdatedCondition);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
                        
            // Any trigger other than the three checked above, whatever its condition, ends here
            // with the aliased NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts a ticket history event by its TicketEventType. Some types are built by a ToRest
        /// extension on the event class and others go through the presenter facade; either way the
        /// result is widened to TicketEventRest. Type must match the runtime class, because each
        /// branch uses `as`.
        /// </summary>
        public static TicketEventRest PresentTicketEvent(this IPresenterFacade presenter, DomainModel.TicketEvents.TicketEvent ticketEvent)
        {
            // Unlike the other methods here, a null event gives a null result instead of an
            // exception, so callers mapping lists must allow null entries.
            if (ticketEvent == null) return null;

            switch (ticketEvent.Type)
            {
                case TicketEventType.Created:
                    return (ticketEvent as TicketCreatedEvent).ToRest();
                case TicketEventType.StatusChanged:
                    return (ticketEvent as TicketStatusChangedEvent).ToRest();
                case TicketEventType.RelatedDeviceChanged:
                    // Related device, category, priority, comment, automation, merge and asset
                    // events use the presenter rather than ToRest, so a change to their output
                    // belongs in their presenters.
                    return presenter.Present<TicketRelatedDeviceChangedEvent, TicketRelatedDeviceChangedEventRest>(ticketEvent as TicketRelatedDeviceChangedEvent);
                case TicketEventType.AssigneeChanged:
                    return (ticketEvent as TicketAssigneeChangedEvent).ToRest();
                case TicketEventType.CategoryChanged:
                    return presenter.Present<TicketCategoryChangedEvent, TicketCategoryChangedEventRest>(ticketEvent as TicketCategoryChangedEvent);
                case TicketEventType.PriorityChanged:
                    return presenter.Present<TicketPriorityChangedEvent, TicketPriorityChangedEventRest>(ticketEvent as TicketPriorityChangedEvent);
                case TicketEventType.WorkingTimeChanged:
                    return (ticketEvent as TicketWorkingTimeChangedEvent).ToRest();
                case TicketEventType.CommentAdded:
                    return presenter.Present<TicketCommentAddedEvent, TicketCommentAddedEventRest>(ticketEvent as TicketCommentAddedEvent);
                case TicketEventType.SubjectChanged:
                    return (ticketEvent as TicketSubjectChangedEvent).ToRest();
                case TicketEventType.DescriptionChanged:
                    return (ticketEvent as TicketDescriptionChangedEvent).ToRest();
                case TicketEventType.RequesterChanged:
                    return (ticketEvent as TicketRequesterChangedEvent).ToRest();
                // Automation events use the presenter too; a failed action has its own resource,
                // separate from a completed run.
                case TicketEventType.AutomationRun:
                    return presenter.Present<TicketAutomationRunEvent, TicketAutomationRunEventRest>(ticketEvent as TicketAutomationRunEvent);
                case TicketEventType.AutomationActionFailed:
                    return presenter.Present<TicketAutomationActionFailed, TicketAutomationActionFailedRest>(ticketEvent as TicketAutomationActionFailed);
                case TicketEventType.MergedWithAnother:
                    return presenter.Present<TicketMergedWithAnotherEvent, TicketMergedWithAnotherEventRest>(ticketEvent as TicketMergedWithAnotherEvent);
                case TicketEventType.MergedWithThis:
                    return presenter.Present<TicketMergedWithThisEvent, TicketMergedWithThisEventRest>(ticketEvent as TicketMergedWithThisEvent);
                case TicketEventType.Migrated:
                    return (ticketEvent as TicketMigratedEvent).ToRest();
                case TicketEventType.TicketDeleted:
                    return (ticketEvent as TicketDeletedEvent).ToRest();
                case TicketEventType.TicketLinkChanged:
                    return (ticketEvent as TicketLinkChangedEvent).ToRest();
                case TicketEventType.WatcherAdded:
                    return (ticketEvent as TicketWatcherAddedEvent).ToRest();
                case TicketEventType.WatcherRemoved:
                    return (ticketEvent as TicketWatcherRemovedEvent).ToRest();
                case TicketEventType.VncSessionStarted:
                    return (ticketEvent as TicketStartedVncSessionEvent).ToRest();

                // Approval path
                case TicketEventType.TicketApprovalPathAdded:
                    // Approval path, approval decision and custom field events are all converted
                    // with ToRest, with no presenter involved.
                    return (ticketEvent as TicketApprovalPathAddedEvent).ToRest();
                case TicketEventType.TicketApprovalPathDeleted:
                    return (ticketEvent as TicketApprovalPathDeletedEvent).ToRest();
                case TicketEventType.ChangedApprovalType:
                    return (ticketEvent as ChangedApprovalTypeEvent).ToRest();
                case TicketEventType.TicketApproverAdded:
                    return (ticketEvent as TicketApproverAddedEvent).ToRest();
                case TicketEventType.TicketApproverRemoved:
                    return (ticketEvent as TicketApproverRemovedEvent).ToRest();
                case TicketEventType.TicketApproverChanged:
                    return (ticketEvent as TicketApproverChangedEvent).ToRest();
                case TicketEventType.TicketApproverOrderChanged:
                    return (ticketEvent as TicketApproverOrderChangedEvent).ToRest();

                // Make approval decision
                case TicketEventType.TicketAccepted:
                    return (ticketEvent as TicketAcceptedEvent).ToRest();
                case TicketEventType.TicketRejected:
                    return (ticketEvent as TicketRejectedEvent).ToRest();
                case TicketEventType.TicketDecisionWithdrawn:
                    return (ticketEvent as TicketDecisionWithdrawnEvent).ToRest();
                case TicketEventType.ApproverDecisionTaken:
                    return (ticketEvent as ApproverDecisionTakenEvent).ToRest();
                case TicketEventType.ApproverDecisionWithdrawn:
                    return (ticketEvent as ApproverDecisionWithdrawnEvent).ToRest();

                // Custom field
                case TicketEventType.CustomFieldValueChanged:
                    return (ticketEvent as TicketCustomFieldValueChangedEvent).ToRest();

                // Asset
                case TicketEventType.TicketAssetAdded:
                    // Both asset events go through the presenter, which pairs each domain event
                    // class with its own REST resource.
                    return presenter.Present<TicketAssetAddedEvent, TicketAssetAddedEventRest>(ticketEvent as TicketAssetAddedEvent);
                case TicketEventType.TicketAssetDeleted:
                    return presenter.Present<TicketAssetDeletedEvent ,TicketAssetDeletedEventRest>(ticketEvent as TicketAssetDeletedEvent);
                default:
                    // Any TicketEventType value without a case above throws, so a new event type
                    // stays unpresentable until a branch is added here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
