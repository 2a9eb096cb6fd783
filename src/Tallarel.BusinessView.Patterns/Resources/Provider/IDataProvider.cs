/*
 * Turns a string of data into a list of default applications, categories or websites; the format
 * of the string depends on the implementation.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.Patterns.Resources.Provider
{
    public interface IDataProvider
    {
        List<ApplicationPatternDto> GetApplications(string applications);
        List<CategoryPattern> GetCategories(string data);
        List<WebsitePatternDto> GetWebsites(string websites);
    }
}
