/*
 * Service contract for applications. It covers lookup by id or by the original file name, product
 * name and company, filtered activity queries, icons, statistics and updates. Query methods take
 * daily activity filters and return IQueryable results, so callers can add ordering or paging
 * before execution. The GetStats overloads accept those same query types, so one filtered query
 * can feed both a grid and its statistics.
 */
using Tallarel.nVision.Web.DomainCore.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Websites;
using Tallarel.BusinessView.RestModels.Application;

namespace Tallarel.BusinessView.Applications
{
    public interface IApplicationService : IUniqueValuesSevice<DomainModel.Applications.Application>
    {
        DomainModel.Applications.Application Get(int id);
        /// <summary>
        /// Turns daily activity filters into unified activity summary rows, the type that
        /// IApplicationGridViewModelService.Get narrows further.
        /// </summary>
        IQueryable<UnifiedApplicationActivitySummary> Get(IEnumerable<IFilter<UserDailyApplicationActivity>> asEnumerableFilters);
        /// <summary>
        /// Looks up an application by the combination of original file name, product name and
        /// company, rather than by id.
        /// </summary>
        DomainModel.Applications.Application Get(string originalFileName, string productName, string company);
        /// <summary>
        /// GetUserApplications has the same parameters and return type. Both take a group id
        /// alongside the filters.
        /// </summary>
        IQueryable<ApplicationGridForGroupViewModel> GetByGroupId(IEnumerable<IFilter<UserDailyApplicationActivity>> filterAsEnumerableFilters, int groupId);
        ApplicationIcon GetIcon(int applicationId);
        /// <summary>
        /// This overload takes a RestModels request and returns the RestModels statistics type. The
        /// other overloads compute the DomainModel DTO type of the same name from an existing
        /// query.
        /// </summary>
        Tallarel.BusinessView.RestModels.Application.ApplicationStatisticsModel GetStats(GetStats model);
        Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<ApplicationGridForGroupViewModel> appResult);
        Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<UnifiedApplicationActivitySummary> appResult);
        Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<UnifiedApplicationUsageGroupDaily> unifiedApplicationUsageGroupQueryable);
        Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<Tallarel.BusinessView.DomainModel.UnifiedApplicationUsage> result);
        IQueryable<ApplicationGridForGroupViewModel> GetUserApplications(IEnumerable<IFilter<UserDailyApplicationActivity>> filterAsEnumerableFilters, int groupId);
        /// <summary>
        /// from and to are nullable. The websiteId variant below returns the same per-user usage
        /// rows, and both accept extra filters and an order.
        /// </summary>
        IQueryable<UserUnifiedApplicationUsage> GetUserApplicationUsage(int applicationId, DateTime? from, DateTime? to, IEnumerable<IFilter<UserUnifiedApplicationUsage>> filters, IOrder<UserUnifiedApplicationUsage> order);
        IQueryable<UserUnifiedApplicationUsage> GetUserWebsiteUsage(int websiteId, DateTime? from, DateTime? to, IEnumerable<IFilter<UserUnifiedApplicationUsage>> filters, IOrder<UserUnifiedApplicationUsage> order);
        void Update(ApplicationUpdate getModel);
        void UpdateIconHash(int applicationId, string iconHash);
        /// <summary>
        /// Applies one PutUpdateApplicationsModel, where Update takes a single ApplicationUpdate.
        /// </summary>
        void UpdateMany(PutUpdateApplicationsModel getModel);
    }
}
