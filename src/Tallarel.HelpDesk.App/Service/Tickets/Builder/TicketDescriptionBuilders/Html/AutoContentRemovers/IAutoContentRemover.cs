using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers
{
	/// <summary>
	/// The auto content removers will remove from content automatic signatures and replies generated: -from mail servers -from email clients
	/// </summary>
	public interface IAutoContentRemover
	{
		/// <summary>
		/// Removes unwanted content from the document given.
		/// </summary>
		/// <param name="document">The document to remove from.</param>
		/// <param name="remover">
		/// The object that will do the actual removing.
		/// </param>
        void Remove(HtmlDocument document, INodeRemover remover);
	}
}
