/*
 * Converts a domain action that adds a public comment to a ticket into its REST form. The base
 * ticket-action presenter fills the shared action fields first. The comment subject, attachments
 * and articles are then packed into a CommentArgument, and each file and article is converted by
 * its own injected presenter.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Articles;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
	public class AddPublicCommentToTicketActionPresenter : ATicketActionPresenter<AddPublicCommentToTicketAction, Action<CommentArgument>>
	{
		private readonly IPresenter<DomainModel.Files.File, File> _filePresenter;
		private readonly IPresenter<DomainModel.Articles.Article, ArticleSimple> _articlePresenter;

		/// <summary>
		/// The article presenter comes first in the parameter list, but both are only stored and
		/// used in Present.
		/// </summary>
		public AddPublicCommentToTicketActionPresenter(IPresenter<DomainModel.Articles.Article, ArticleSimple> articlePresenter, IPresenter<DomainModel.Files.File, File> filePresenter)
		{
			_filePresenter = filePresenter;
			_articlePresenter = articlePresenter;
		}

		public override Action<CommentArgument> Present(AddPublicCommentToTicketAction action)
		{
			var result = base.Present(action);
			// A null attachment or article list is replaced by an empty array, so each list in the
			// argument comes out as an array even when the action has none.
			result.Argument = new CommentArgument()
			{
				Subject = action.CommentSubject,
				Attachments = (action.Attachments ?? new DomainModel.Files.File[0]).Select(_filePresenter.Present).ToArray(),
				Articles = (action.Articles ?? new DomainModel.Articles.Article[0]).Select(_articlePresenter.Present).ToArray()
			};
			return result;
		}
	}
}
