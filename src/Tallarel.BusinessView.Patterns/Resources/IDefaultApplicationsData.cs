/*
 * Supplies the default application patterns as a list of ApplicationPatternDto objects.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData;

namespace Tallarel.BusinessView.Patterns.Resources
{
    public interface IDefaultApplicationsData
    {
        List<ApplicationPatternDto> GetApplicationPatterns();
    }
}
