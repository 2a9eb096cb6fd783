/*
 * Declares a single method that takes an HTML string and returns a sanitized string.
 */
namespace Tallarel.Helpdesk.DomainCore.Secure
{
	public interface IWithFormattingSanitizer
	{
		string Sanitize(string html);
	}
}
