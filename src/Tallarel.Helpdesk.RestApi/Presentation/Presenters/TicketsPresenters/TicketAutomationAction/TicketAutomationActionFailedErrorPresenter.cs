/*
 * Maps a domain automation-action error to its REST form by testing the error's runtime type.
 * Email-send errors and user-deleted errors each get their matching REST error type, with the
 * affected user as the argument. That user is loaded by id through the user service's
 * GetWithDeleted and then converted by the injected user presenter. Any other error type throws.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAutomationAction
{
	public class TicketAutomationActionFailedErrorPresenter : IPresenter<DomainModel.Automations.TicketAutomationActionError, RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError>
	{
		private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
		private readonly IUserService _userService;

		public TicketAutomationActionFailedErrorPresenter(IUserService userService, IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
		{
			_userService = userService;
			_userPresenter = userPresenter;
		}

		public RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError Present(DomainModel.Automations.TicketAutomationActionError presentable)
		{
			// Only these two error types are recognised, and the type test decides which REST
			// error type is written.
			if (presentable is TicketAutomationActionEmailSendError)
			{
				return new RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError()
				{
					Type = RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionErrorType.TicketAutomationActionEmailSendError,
					Argument = PresentUser(((TicketAutomationActionEmailSendError)presentable).UserId),
				};
			}
			else if (presentable is TicketAutomationActionUserDeletedError)
			{
				return new RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError()
				{
					Type = RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionErrorType.TicketAutomationActionUserDeletedError,
					Argument = PresentUser(((TicketAutomationActionUserDeletedError)presentable).UserId)
				};
			}
			else
			{
				// An unrecognised error subclass ends up here, so a new error kind needs its own
				// branch before it can be presented.
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Loads the user by id and converts it, returning null when the lookup finds no user.
		/// </summary>
		private Tallarel.HelpDesk.Domain.Model.Users.Rest.User PresentUser(int userId)
		{
			// Uses GetWithDeleted rather than a plain lookup, so the user is looked up with
			// deleted users included.
			var result = _userService.GetWithDeleted(userId);
			if (result == null)
			{
				return null;
			}
			return _userPresenter.Present(result);
		}
	}
}
