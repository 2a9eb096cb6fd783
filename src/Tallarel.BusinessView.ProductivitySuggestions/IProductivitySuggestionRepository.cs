using System;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.ProductivitySuggestions
{
    /// <summary>
    /// The productivity levels users suggest for applications and websites.
    /// </summary>
    public interface IProductivitySuggestionRepository :
        IAddingRepository<Guid, ProductivitySuggestion>,
        IReadingRepository<Guid, ProductivitySuggestion>,
        IReadingAllRepository<Guid, ProductivitySuggestion>,
        IReadingWithFiltersAndOrderingRepository<Guid, ProductivitySuggestion>,
        IFilteringRepository<ProductivitySuggestion>
    {
    }
}
