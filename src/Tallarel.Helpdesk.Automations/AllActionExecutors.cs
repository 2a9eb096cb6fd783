/*
 * Maps each target type an automation runs against, either a ticket or a ticket event, to a table
 * that maps each automation action type to the executor that carries it out. The constructor fills
 * the executors field inherited from BaseAllActionExecutors. Both inner tables register the same
 * nine action types. Each executor is the generic executor closed over the matching target type.
 * Every executor receives one shared ToTicketConverter, plus whichever injected services it needs.
 */
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Comments;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using System;
using System.Collections.Generic;
namespace Tallarel.Helpdesk.Automations
{
    public class AllActionExecutors : BaseAllActionExecutors
    {
        /// <summary>
        /// The services are only passed on to executors. ticketApprovalService goes only to the
        /// category executors, eventBus and userService only to the email notification executors,
        /// and watcherService only to the watcher executors.
        /// </summary>
        public AllActionExecutors(ITicketRepository ticketRepository,
                                  ITicketCommentService ticketCommentService,
                                  IOriginContext originContext,
                                  IUserService userService,
                                  IEventBus eventBus,
                                  IOngoingAbsenceService ongoingAbsenceService,
                                  IWatcherService watcherService,
                                  ITicketApprovalService ticketApprovalService)
        {
            // This single converter instance is shared by all eighteen executors, nine per target
            // type, so it must not carry per-call state.
            var defaultTargetConverten = new ToTicketConverter();

            // The outer key is the target type and the inner key is the concrete action type. An
            // action type added to only one inner table has no executor registered for the other
            // target, so a new action usually needs an entry in both.
            executors = new Dictionary<Type, IDictionary<Type, IActionExecutor>>
            {
                [typeof(DomainModel.Tickets.Ticket)] = new Dictionary<Type, IActionExecutor>
                {
                    [typeof(SetTicketStatusAction)] = new SetTicketStatusExecutor<DomainModel.Tickets.Ticket>(ticketRepository, defaultTargetConverten),
                    [typeof(SetTicketPriorityAction)] = new SetTicketPriorityExecutor<DomainModel.Tickets.Ticket>(ticketRepository, defaultTargetConverten),
                    [typeof(SetTicketCategoryAction)] = new SetTicketCategoryExecutor<DomainModel.Tickets.Ticket>(ticketRepository, defaultTargetConverten, ticketApprovalService),
                    [typeof(SetTicketRelatedDeviceAction)] = new SetTicketRelatedDeviceExecutor<DomainModel.Tickets.Ticket>(ticketRepository, defaultTargetConverten),
                    [typeof(ExtendTicketSubjectAction)] = new ExtendTicketSubjectExecutor<DomainModel.Tickets.Ticket>(ticketRepository, defaultTargetConverten),
                    [typeof(AddInternalCommentToTicketAction)] = new AddInternalCommentToTicketExecutor<DomainModel.Tickets.Ticket>(ticketCommentService, originContext, defaultTargetConverten),
                    [typeof(AddPublicCommentToTicketAction)] = new AddPublicCommentToTicketExecutor<DomainModel.Tickets.Ticket>(ticketCommentService, originContext, defaultTargetConverten),
                    [typeof(SendTicketEmailNotificationAction)] = new SendTicketEmailNotificationExecutor<DomainModel.Tickets.Ticket>(eventBus, originContext, userService, defaultTargetConverten),
                    [typeof(AddTicketWatcherAction)] = new AddTicketWatcherExecutor<DomainModel.Tickets.Ticket>(watcherService, defaultTargetConverten),
                },
                [typeof(TicketEvent)] = new Dictionary<Type, IActionExecutor>
                {
                    [typeof(SetTicketStatusAction)] = new SetTicketStatusExecutor<TicketEvent>(ticketRepository, defaultTargetConverten),
                    [typeof(SetTicketPriorityAction)] = new SetTicketPriorityExecutor<TicketEvent>(ticketRepository, defaultTargetConverten),
                    [typeof(SetTicketCategoryAction)] = new SetTicketCategoryExecutor<TicketEvent>(ticketRepository, defaultTargetConverten, ticketApprovalService),
                    [typeof(SetTicketRelatedDeviceAction)] = new SetTicketRelatedDeviceExecutor<TicketEvent>(ticketRepository, defaultTargetConverten),
                    [typeof(ExtendTicketSubjectAction)] = new ExtendTicketSubjectExecutor<TicketEvent>(ticketRepository, defaultTargetConverten),
                    [typeof(AddInternalCommentToTicketAction)] = new AddInternalCommentToTicketExecutor<TicketEvent>(ticketCommentService, originContext, defaultTargetConverten),
                    [typeof(AddPublicCommentToTicketAction)] = new AddPublicCommentToTicketExecutor<TicketEvent>(ticketCommentService, originContext, defaultTargetConverten),
                    [typeof(SendTicketEmailNotificationAction)] = new SendTicketEmailNotificationExecutor<TicketEvent>(eventBus, originContext, userService, defaultTargetConverten),
                    [typeof(AddTicketWatcherAction)] = new AddTicketWatcherExecutor<TicketEvent>(watcherService, defaultTargetConverten),
                }
            };
        }
    }
}
