/*
 * When the anonymous-ticket state has never been set, picks its first value from whether the
 * helpdesk already has activity. With no ticket events and no chat room events it turns the mode
 * On; otherwise it writes NotSet. Initialize does this work only when the anonymous tickets
 * migration is in the list passed in, and it blocks until the work finishes. The change is applied
 * as a command through the unit of work and saved only when the command reports a change.
 */
using System.Data.Entity;

using System.Collections.Generic;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.HelpDesk.Domain.Command.Settings;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.Helpdesk.Chat;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
    public class AnonymousTicketDataInitializer : IDataInitializer
    {
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IChatContext _chatContext;
        private readonly ILocalSettingsService _localSettingsService;
        private readonly IUnitOfWork _unitOfWork;

        public AnonymousTicketDataInitializer(
            ITicketEventRepository ticketEventRepository,
            IChatContext chatContext,
            ILocalSettingsService localSettingsService,
            IUnitOfWork unitOfWork)
        {
            _ticketEventRepository = ticketEventRepository;
            _chatContext = chatContext;
            _localSettingsService = localSettingsService;
            _unitOfWork = unitOfWork;
        }

        public void Initialize(IList<string> migrations)
        {
            if (migrations.Contains("202111221620115_AnonymousTickets"))
            {
                // Wait blocks the caller, and any failure surfaces wrapped in an
                // AggregateException.
                InitializeAsync().Wait();
            }
        } 

        public async Task InitializeAsync()
        {
            // Once the state holds any value other than NotSet, the whole body is skipped, so a
            // rerun never overrides a state that has already been chosen.
            if (await _localSettingsService.GetAnonymousTicketState() == AnonymousTicketStateEnum.NotSet)
            {
                var anyTicketEvent = await _ticketEventRepository.GetAll().AnyAsync();
                var anyRoomEvent = await _chatContext.RoomEvents.AnyAsync();
            
                var command = new ChangeAnonymousTicketModeCommand();
                // A single ticket event or room event keeps the state NotSet. Only a database with
                // neither gets On.
                if (anyTicketEvent || anyRoomEvent)
                {
                    command.State = AnonymousTicketStateEnum.NotSet;
                }
                else
                {
                    command.State = AnonymousTicketStateEnum.On;
                }
            
                // In the NotSet branch the command carries the value already stored, so saving
                // depends on what ExecuteCommand reports rather than being unconditional.
                var isChanged = await _unitOfWork.ExecuteCommand(command);
                if (isChanged)
                {
                    await _unitOfWork.SaveChangesAsync();
                }
            }
        }
    }
}
