/*
 * Contract whose single method applies settings to a given WithFormattingSanitizer instance.
 */
namespace Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer.Config
{
	public interface IWithFormattingSanitizerConfiguration
	{
		void Configure(WithFormattingSanitizer sanitizer);
	}
}
