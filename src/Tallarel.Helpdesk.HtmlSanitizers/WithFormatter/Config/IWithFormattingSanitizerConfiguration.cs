/*
 * Contract for objects that fill a WithFormattingSanitizer's whitelist before it is used.
 */
namespace Tallarel.Helpdesk.HtmlSanitizers.WithFormatter.Config
{
    public interface IWithFormattingSanitizerConfiguration
    {
        void Configure(WithFormattingSanitizer sanitizer);

    }
}
