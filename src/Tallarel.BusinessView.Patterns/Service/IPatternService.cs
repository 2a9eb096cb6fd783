/*
 * Looks up the pattern for an application or a website by its index values and returns the
 * matching PatternResult.
 */
using Tallarel.BusinessView.Patterns.Model.Dto;

namespace Tallarel.BusinessView.Patterns.Service
{
    public interface IPatternService
    {
        PatternResult GetApplicationPattern(ApplicationPatternIndexDto applicationPatternIndexDto);

        PatternResult GetWebsitePattern(WebsitePatternIndexDto websitePatternIndexDto);
    }
}
