using HtmlAgilityPack;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers.OutlookQuotePrefixRemovers
{
	
	
	/// <summary>
	/// Removes outlook quote on bottom of message added automatically
	/// Version: 14 
	/// </summary>
	internal class Outlook14QuotePrefixRemover : AOutlookQuotePrefixRemover
	{

		/// <summary>
		/// Border colour "B5C4DF".
		/// </summary>
		public Outlook14QuotePrefixRemover() 
			: base("B5C4DF")
		{
			
			
		}
	}
}
