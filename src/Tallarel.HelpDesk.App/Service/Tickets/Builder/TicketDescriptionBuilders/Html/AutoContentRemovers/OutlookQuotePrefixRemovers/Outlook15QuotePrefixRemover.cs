using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers.OutlookQuotePrefixRemovers
{
	/// <summary>
	/// Removes outlook quote on bottom of message added automatically
	/// Version: 15
	/// </summary>
	internal class Outlook15QuotePrefixRemover : AOutlookQuotePrefixRemover
	{

		/// <summary>
		/// Border colour "E1E1E1".
		/// </summary>
		public Outlook15QuotePrefixRemover() 
			: base("E1E1E1")
		{
			
		}
	}
}
