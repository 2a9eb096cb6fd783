/*
 * Declares website pattern storage: add-or-update keyed by Guid and a lookup by host, which
 * WebsitePatternRepository implements with a wildcard fallback.
 */
using System;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Model.Dto;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public interface IWebsitePatternRepository : IAddOrUpdateRepository<Guid, WebsitePattern>
    {
        WebsitePattern GetByIndex(WebsitePatternIndexDto websitePatternIndexDto);
    }
}
