/*
 * Remote calls that list website categories and return website ranking rows. The rows are filtered
 * by group and category, and sorted by a column and an order passed as strings.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface IWebsitesRankingRemoteModule
    {
        ItemsContainer<WebsiteGroup> GetWebPagesCategories();

        RowsContainer<WebsiteRanking> GetWebSitesRanking(string groupType, string groupId, string category, string sortColumn, string sortOrder);
    }
}
