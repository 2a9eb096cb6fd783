/*
 * Declares one operation that turns an input string into a sanitized string.
 */
namespace Tallarel.Helpdesk.DomainCore.Security
{
    public interface IInputSanitizer
    {
        string Sanitize(string input);
    }
}
