using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.Applications.Productivity.Data;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Helper;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.Productivity.Helper;
using Tallarel.BusinessView.Websites.Productivity.Data;
using Tallarel.nVision.Web.DomainCore.Web.Data;


namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        #region private methods

        /// <summary>
        /// This method calculates productivity from applications usage information
        /// </summary>
        private async Task<List<UserProductivityInTimeUnit>> CalculateApplicationsProductivityAsync(int userId,
            List<ApplicationGridRow> applicationsData, ProductivityUnitType unitType,
            ApplicationProductivityService productivityService)
        {
            var helper = new ProductivityQueryHelper();
            // ToArray materialises the grouped results once, so the projection below reads them
            // instead of recalculating productivity.
            var productivityByUnit = productivityService
                .CalculateUserProductivityGroupedByUnitType(applicationsData.Select(x => new
                    {x.UnifiedApplication, x.UserId, x.UnitStart, x.FirstActivity, x.LastActivity, x.Active})
                .ToList(), unitType, a => new ReportResultItem
                {
                    Key = a.UnifiedApplication,
                    UserId = a.UserId,
                    StartOfUnit = a.UnitStart,
                    FirstActivity = a.FirstActivity,
                    LastActivity = a.LastActivity,
                    Sum = a.Active
                }).ToArray();
            // Each unit row is built once, flagged by the web-exception check for a website and by
            // the app-exception check otherwise. Each .Result blocks on one lookup per row.
            return productivityByUnit.Select(a => new UserProductivityInTimeUnit(
                    a.Key, a.UserId, a.StartOfUnit, a.FirstActivity, a.LastActivity, a.Sum,
                    a.Productivity, isException: a.Key.ApplicationType == UnifiedApplicationType.Website
                        ? helper.IsWebException(a.UserId, a.Key.Id).Result
                        : helper.IsAppException(a.UserId, a.Key.Id).Result))
                .ToList();
        }

        #endregion

    }
}
