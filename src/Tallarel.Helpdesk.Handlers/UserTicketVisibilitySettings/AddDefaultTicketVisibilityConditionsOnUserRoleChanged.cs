/*
 * Reacts to a change in a user's helpdesk role by passing that user's id to the ticket visibility
 * settings service, using the injected unit of work as the commit point.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.UserTicketVisibilitySettings
{
    public class AddDefaultTicketVisibilityConditionsOnUserRoleChanged : IHandle<UserRoleChanged>
    {
        private readonly IUserTicketVisibilitySettingsService _ticketVisibilitySettingsService;
        private readonly IUnitOfWork _unitOfWork;

        public AddDefaultTicketVisibilityConditionsOnUserRoleChanged(
            IUserTicketVisibilitySettingsService ticketVisibilitySettingsService,
            IUnitOfWork unitOfWork)
        {
            _ticketVisibilitySettingsService = ticketVisibilitySettingsService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Defaults are added for every role change, but changes are saved here only when the new
        /// role is Agent.
        /// </summary>
        public void Handle(UserRoleChanged domainEvent)
        {
            _ticketVisibilitySettingsService.AddDefaultTicketVisibilitySettings(domainEvent.UserId);

            // For any other role, this handler saves nothing that the service staged; those
            // changes persist only if a later SaveChanges on the same unit of work runs.
            if (domainEvent.NewUserRoleHd == UserRoleHd.Agent)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
