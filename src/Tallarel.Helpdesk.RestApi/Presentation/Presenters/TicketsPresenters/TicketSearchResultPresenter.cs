/*
 * Builds a ticket search result. The last-update date shown depends on the role of the user in the
 * current origin context, and the requester and creator both go through one injected user
 * presenter.
 */
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
	public class TicketSearchResultPresenter : IPresenter<Ticket, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketSearchResult>
											
	{
		private readonly IOriginContext _originContext;
		private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

		public TicketSearchResultPresenter(
			IOriginContext originContext,
			IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
		{
			_originContext = originContext;
			_userPresenter = userPresenter;
		}

		public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketSearchResult Present(Ticket ticketSearch)
		{
			return new Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketSearchResult
			{
				Id = ticketSearch.Id.ToString(),
				DisplayId = ticketSearch.DisplayId,
				Subject = ticketSearch.Subject,
				Status = ticketSearch.Status,
				LastUpdateDate = _originContext.CurrentUser().UserRoleHd == Tallarel.Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser
					? ticketSearch.LastUpdateDateForEndUser
					: ticketSearch.LastUpdateDate,
				Requester = _userPresenter.Present(ticketSearch.Requester),
				CreatorUser = _userPresenter.Present(ticketSearch.CreatorUser)
			};
		}
	}
}
