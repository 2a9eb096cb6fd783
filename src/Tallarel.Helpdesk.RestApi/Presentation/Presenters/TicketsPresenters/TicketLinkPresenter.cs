/*
 * Maps a ticket link to its REST resource. The linking user goes through an injected user
 * presenter, and the source and target tickets are flattened into their display id, subject and
 * deleted flag.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
	public class TicketLinkPresenter : IPresenter<TicketLink, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketLink>
	{
		private readonly IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

		public TicketLinkPresenter(IPresenter<User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
		{
			_userPresenter = userPresenter;
		}

		public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketLink Present(TicketLink presentable)
		{
			return new Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketLink
			{
				Id = presentable.Id.ToString(),
				CreationDate = presentable.CreationDate,
				TicketLinkType = presentable.Type,
				User = _userPresenter.Present(presentable.User),
				SourceTicketDisplayId = presentable.Source.DisplayId,
				SourceTicketSubject = presentable.Source.Subject,
				SourceTicketDeleted = presentable.Source.Deleted,
				TargetTicketDisplayId = presentable.Target.DisplayId,
				TargetTicketSubject = presentable.Target.Subject,
				TargetTicketDeleted = presentable.Target.Deleted,
				Note = presentable.Note
			};
		}
	}
}
