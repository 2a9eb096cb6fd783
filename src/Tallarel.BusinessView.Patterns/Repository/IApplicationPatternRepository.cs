/*
 * Declares application pattern storage: reading all, add-or-update keyed by Guid, and a lookup by
 * the company, file name and product name carried in ApplicationPatternIndexDto.
 */
using System;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Model.Dto;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public interface IApplicationPatternRepository : IReadingAllRepository<Guid, ApplicationPattern>, IAddOrUpdateRepository<Guid, ApplicationPattern>
    {
        ApplicationPattern GetByIndex(ApplicationPatternIndexDto applicationPatternIndexDto);
    }
}
