/*
 * Supplies the default application and website pattern lists. It passes the XML strings held in
 * the Categories resource to the injected data provider, which parses them into DTOs.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.DTO.Patterns.DefaultData;
using Tallarel.BusinessView.Patterns.Resources.Provider;
using Tallarel.BusinessView.Patterns.Resources.Sources.Resx;

namespace Tallarel.BusinessView.Patterns.Resources
{
    public class DefaultData : IDefaultApplicationsData, IDefaultWebsitesData
    {
        private readonly IDataProvider _dataProvider;
        public DefaultData(IDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// The resource is read and parsed again on each call, and the parsed list is not kept.
        /// </summary>
        public List<ApplicationPatternDto> GetApplicationPatterns()
        {
            return _dataProvider.GetApplications(Sources.Resx.Categories.Applications);
        }

        public List<WebsitePatternDto> GetWebsitePatterns()
        {
            return _dataProvider.GetWebsites(Sources.Resx.Categories.Websites);
        }
    }
}
