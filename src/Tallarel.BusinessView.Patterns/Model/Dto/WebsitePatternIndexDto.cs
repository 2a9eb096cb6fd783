/*
 * Carries the host name that GetByIndex resolves to a website pattern.
 */
namespace Tallarel.BusinessView.Patterns.Model.Dto
{
    public class WebsitePatternIndexDto
    {
        public string Host { get; set; }
    }
}
