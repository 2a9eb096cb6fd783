/*
 * Supplies the default website patterns as a list of WebsitePatternDto objects.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData;

namespace Tallarel.BusinessView.Patterns.Resources
{
    public interface IDefaultWebsitesData
    {
        List<WebsitePatternDto> GetWebsitePatterns();
    }
}
