/*
 * Registers the default whitelist on a WithFormattingSanitizer: the allowed tags and, for each
 * tag, its allowed attributes, some with a check on the value.
 */
namespace Tallarel.Helpdesk.HtmlSanitizers.WithFormatter.Config
{
    public class DefaultConfiguration : IWithFormattingSanitizerConfiguration
    {
        public void Configure(WithFormattingSanitizer sanitizer)
        {
            sanitizer.AllowTags("b", "br", "i", "u", "li", "div");

            sanitizer
                .AllowTag("font")
                .WithAttribute("size");

            sanitizer
                .AllowTag("p")
                .WithAttribute("style");

            sanitizer
                .AllowTag("a")
                .WithAttribute("href", s => s.StartsWith("http"))
                .WithAttribute("title")
                .WithAttribute("target", att => string.IsNullOrEmpty(att) || att == "_blank");

            sanitizer
                .AllowTag("span")
                .WithAttribute("id")
                .WithAttribute("class");

            sanitizer
                .AllowTag("img")
                .WithAttribute("src", s => s.StartsWith("http"));
        }
    }
}
