/*
 * Declares category pattern storage with adding, reading by Guid and reading all. It also declares
 * UnlinkFromCategory, which the CategoryRemoved handler calls before saving.
 */
using System;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public interface ICategoryPatternRepository : IAddingRepository<Guid, CategoryPattern>, IReadingAllRepository<Guid, CategoryPattern>
                                                                                            , IReadingRepository<Guid, CategoryPattern>
    {
        void UnlinkFromCategory(Guid domainEventCategoryId);
    }
}
