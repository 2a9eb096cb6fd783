namespace Tallarel.Helpdesk.Application.Vnc
{
    using System;
    using System.Linq;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Tickets;
    using Tallarel.Helpdesk.Tickets.DomainEvents;
    using Tallarel.Helpdesk.Users;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.HelpDesk.Domain.Exceptions;
    using Tallarel.HelpDesk.Domain.Interface.Courier;
    using Tallarel.HelpDesk.Domain.Model.Courier;
    using Tallarel.HelpDesk.Domain.Model.Vnc;
    using Tallarel.nVision.Web.DomainCore.CoreModels;
    using Tallarel.nVision.Web.Exceptions;

    /// <summary>
    /// This class is used to handle operations related to vnc
    /// </summary>
    public class VncApplicationService
    {
        private readonly IEventBus _eventBus;

        private readonly ITicketRepository _ticketRepository;

        private readonly IUserService _userService;

        private readonly IVncRemoteModule _vncRemoteModule;

        /// <summary>
        /// Initializes a new instance of the <see cref="VncApplicationService" /> class.
        /// </summary>
        /// <param name="vncRemoteModule">The VNC remote module.</param>
        /// <param name="ticketRepository">The ticket repository.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="eventBus">The event bus.</param>
        public VncApplicationService(
            IVncRemoteModule vncRemoteModule,
            ITicketRepository ticketRepository,
            IUserService userService,
            IEventBus eventBus)
        {
            this._vncRemoteModule = vncRemoteModule;
            this._ticketRepository = ticketRepository;
            this._userService = userService;
            this._eventBus = eventBus;
        }

        /// <summary>
        /// Gets all sessions from device.
        /// </summary>
        /// <param name="deviceId">Identifier of device.</param>
        /// <param name="userContext">Context of user.</param>
        /// <returns>The acceptable sessions for provided device.</returns>
        public VncUserSessionsRes GetSessions(int deviceId, User userContext)
        {
            // Both checks must pass before the remote module is called; only the Agent and
            // Admin roles may list device sessions.
            Require.NotEmpty(
                userContext,
                () => new ArgumentException<User>(message: "User context is empty"));
            Require.IsTrue<ForbiddenException>(
                userContext.UserRoleHd == UserRoleHd.Agent || userContext.UserRoleHd == UserRoleHd.Admin,
                () => new ForbiddenException());
            return this._vncRemoteModule.GetUserSessions(userContext.Id, deviceId);
        }

        /// <summary>
        /// Sets mode of session - observer or interactive control.
        /// </summary>
        /// <param name="deviceId">Identifier of device.</param>
        /// <param name="mode">Mode - observer or interactive control .</param>
        /// <param name="userContext">Context of user.</param>
        /// <returns>Status of set operation.</returns>
        public bool SetSessionMode(int deviceId, VncSessionMode mode, User userContext)
        {
            Require.NotEmpty(
                userContext,
                () => new ArgumentException<User>(message: "User context is empty"));
            Require.IsTrue<ForbiddenException>(
                userContext.UserRoleHd == UserRoleHd.Agent || userContext.UserRoleHd == UserRoleHd.Admin,
                () => new ForbiddenException());
            // The mode is passed to the remote module as its underlying integer value, so the enum
            // values must keep matching what the module expects.
            return this._vncRemoteModule.SetVncSessionMode(deviceId, Convert.ToInt32(mode));
        }

        /// <summary>
        /// Starts vnc session.
        /// </summary>
        /// <param name="ticketId">Identifier of ticket from which the session will be started.</param>
        /// <param name="deviceId">Identifier of device</param>
        /// <param name="sessionId">Identifier of session</param>
        /// <param name="userContext">Context of user.</param>
        /// <returns>Result of vnc session start - password and port for vnc client.</returns>
        public VncSessionConfigRes StartSession(Guid ticketId, int deviceId, int sessionId, User userContext)
        {
            // The ticket and user are loaded before userContext is checked, so a null userContext
            // fails here with a null reference, not with the "User context is empty" error.
            var ticket = this._ticketRepository.Get(ticketId);
            var curentUser = this._userService.Get(userContext.Id);
            Require.NotEmpty(
                userContext,
                () => new ArgumentException<User>(message: "User context is empty"));
            Require.NotEmpty(
                curentUser,
                () => new ArgumentException<User>(message: "User not found"));
            // The role check comes after both lookups, so a forbidden caller still costs two
            // repository reads.
            Require.IsTrue<ForbiddenException>(
                userContext.UserRoleHd == UserRoleHd.Agent || userContext.UserRoleHd == UserRoleHd.Admin,
                () => new ForbiddenException());
            Require.NotEmpty(
                ticket,
                () => new ArgumentException<User>(message: "Ticket is empty"));
            // The one-time VNC password is the first 10 hex characters of a new GUID in "N"
            // format, which has 32 hex digits and no dashes.
            var password = new string(Guid.NewGuid().ToString("N").Take(10).ToArray());
            var result = this._vncRemoteModule.StartDirectVncSession(userContext.Id, deviceId, password, sessionId);
            if (result.IsSuccess)
            {
                // The origin snapshot carries the user reloaded from the user service, not the
                // caller-supplied context. It is used both for the ticket history entry and for
                // the bus event.
                var originSnapshot = new Origin(OriginType.User) { User = curentUser };
                // The history event is only added to the ticket's collection here; nothing in this
                // method saves it.
                ticket.Events.Add(new TicketStartedVncSessionEvent(originSnapshot, ticket));
                this._eventBus.Trigger(new TicketVncSessionStarted(ticketId, (OriginSnapshot)originSnapshot));
                var response =
                    new VncSessionConfigRes { Password = password, Port = result.Port };
                return response;
            }

            // The ticket event and the bus event are raised only when the session started
            // successfully. A failure produces neither event and surfaces the module's fail
            // reason.
            throw new VncSessionStartFailedException(result.FailReason);
        }
    }
}
