/*
 * Builds a combined view of applications and websites for the service contract it implements.
 * Catalogue listings are projected from the application and website repositories as composable
 * queries. Usage time comes from the productivity summary service, keyed by "g" plus a group id
 * for groups or "u" plus a user id for one user. Exception flags come from the activity exceptions
 * repository. Group paths first turn the group into a list of member ids, then fetch summaries,
 * group them per item, annotate them with exceptions, and finally apply the caller's filters and
 * ordering.
 */
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Productivity;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.DomainModel.Filters;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.BusinessView.Utils;

namespace Tallarel.BusinessView.UnifiedApplications
{
    /// <summary>
    /// Holds no per-call state. Each public method reads its repositories and summaries afresh, so
    /// results reflect the data at call time.
    /// </summary>
    public class UnifiedApplicationsService : IUnifiedApplicationsService
    {
        /// <summary>
        /// All dependencies are readonly and set only in the constructor. The instance carries
        /// nothing between calls apart from these references.
        /// </summary>
        readonly IActivityExceptionsRepository _activityExceptionsRepository;
        readonly IApplicationRepository _applicationRepository;
        /// <summary>
        /// Supplies every usage figure through its summary calls. These take a prefixed key, an
        /// explicit list of user ids and a date range, and return one activity row per item with
        /// Duration, UserId and an IsException flag.
        /// </summary>
        readonly IProductivityServiceCore _productivityServiceCore;
        readonly IGroupsService _groupsService;
        readonly IUserProductivityService _userProductivityService;
        readonly IUserService _userService;
        readonly IWebsiteRepository _websiteRepository;

        /// <summary>
        /// Each stored field comes from the parameter of the same type. A null argument is stored
        /// as given and surfaces only when a method first calls that dependency.
        /// </summary>
        public UnifiedApplicationsService(IApplicationRepository applicationRepository,
            IWebsiteRepository websiteRepository, IGroupsService groupsService,
            IActivityExceptionsRepository activityExceptionsRepository,
            IProductivityServiceCore productivityServiceCore, IUserGroupProductivityService userGroupProductivityService,
            IUserService userService, IUserProductivityService userProductivityService,
            IActivityExceptionsService activityExceptionsService)
        {
            _applicationRepository = applicationRepository;
            _websiteRepository = websiteRepository;
            _groupsService = groupsService;
            _activityExceptionsRepository = activityExceptionsRepository;
            _productivityServiceCore = productivityServiceCore;
            _userService = userService;
            _userProductivityService = userProductivityService;
        }

        /// <summary>
        /// The group rows come from the private GetTimeOfUse, which may yield several rows per item
        /// when the group has more than one matching exception. AsQueryable wraps the in-memory
        /// sequence, so each filter expression is run as a delegate over those rows rather than
        /// translated to a store query.
        /// </summary>
        public async Task<IQueryable<UnifiedApplicationUsageGroupDaily>> Get(int groupId, UnifiedApplicationUsageDailySpecification filter, UnifiedApplicationUsageDailyOrdering order)
        {
            // Filters run in sequence on the in-memory result, so all of them must match.
            var unifiedApplicationUsageGroupDaily = (await GetTimeOfUse(groupId, filter.ActivityDateFrom, filter.ActivityDateTo)).AsQueryable();
            // Aggregate seeds with the full row set and wraps one Where per filter. For filters A
            // and B the result is rows.Where(A).Where(B), and an empty filter list returns the
            // seed unchanged.
            unifiedApplicationUsageGroupDaily = filter.GetUnifiedApplicationUsageGroupDailyFilters().Aggregate(unifiedApplicationUsageGroupDaily, (current, iFilter) => current.Where(iFilter.Filter));
            // Ordering is applied last, after filtering.
            return order.GetOrder().Order(unifiedApplicationUsageGroupDaily);
        }

        /// <summary>
        /// Returns one item's header plus a per-user breakdown of its time within the group and
        /// range. The header comes from the repository record, and the breakdown comes from the
        /// application summary narrowed to this item's id.
        /// </summary>
        public async Task<UnifiedApplicationsTimeOfUseResponse> GetApplication(UnifiedApplicationsTimeOfUse applicationUseCriteria)
        {
            // Precondition: the id must resolve to an application record, because its members are
            // read directly in the initialiser below.
            var applicationDetails = _applicationRepository.Get(applicationUseCriteria.Id);

            // HasIcon is true only when an icon hash is stored. Category is copied into a
            // SimpleCategory only when present, so an uncategorised item yields a null Category.
            var response = new UnifiedApplicationsTimeOfUseResponse()
            {
                Application = new UnifiedApplication
                {
                    HasIcon = applicationDetails.IconHash != null,
                    ApplicationType = UnifiedApplicationType.Application,
                    Id = applicationDetails.Id,
                    FriendlyName = applicationDetails.FriendlyName,
                    Category = applicationDetails.Category != null ? new SimpleCategory()
                    {
                        Id = applicationDetails.Category.Id,
                        Name = applicationDetails.Category.Name
                    } : null,
                    FirstDetectionDate = applicationDetails.FirstActivityDetectionDate,
                    Productivity = applicationDetails.Productivity,
                    OriginalName = applicationDetails.OriginalFileName
                }
            };

            // The member ids travel with the "g" key into the summary call. An empty group gives
            // an empty id list, and the sums that follow then reach 0 when no rows come back.
            List<int> allUsersInGroup =
                _groupsService.GetUsersInGroup(applicationUseCriteria.GroupId)
                    .Select(x => x.Id).ToList();

            // A missing bound leaves that side of the range open. A given bound is converted from
            // UTC to a day before querying.
            var from = applicationUseCriteria.From.HasValue ? DateTimeHelper.ConvertDateTimeFromUtcToDay(applicationUseCriteria.From.Value) : DateTime.MinValue;
            // For example, with From null and To set, the query runs from DateTime.MinValue to the
            // converted To. With both bounds null it covers MinValue to MaxValue.
            var to = applicationUseCriteria.To.HasValue ? DateTimeHelper.ConvertDateTimeFromUtcToDay(applicationUseCriteria.To.Value) : DateTime.MaxValue;
            // Activity summaries are keyed by a "g" prefix plus the group id. A "u" prefix plus
            // the user id is used for single-user queries.
            var resultActivities = (await _productivityServiceCore.GetApplicationsActivitySummary($"g{applicationUseCriteria.GroupId}", allUsersInGroup, from, to))
                .Where(x => x.Application.Id == applicationUseCriteria.Id)
                .OrderBy(x => x.Duration);

            // This fills TotalTime and the per-user list on the response passed in.
            GetTimeOfUse(resultActivities, response);

            // The helper has already filled the response by this point. Because the activities
            // were ordered by Duration ascending, UsersWithException lists the shortest activity
            // first.
            return response;
        }

        /// <summary>
        /// Stays an IQueryable over the repository, so later Where and Union calls compose into the
        /// same query. OriginalName takes the executable's original file name.
        /// </summary>
        private IQueryable<UnifiedApplication> GetApplicationsApp()
        {
            return _applicationRepository.GetAll().Select(a => new UnifiedApplication
            {
                Id = a.Id,
                ApplicationType = UnifiedApplicationType.Application,
                FriendlyName = a.FriendlyName,
                Category = a.Category == null ? null : new SimpleCategory
                {
                    Id = a.Category.Id,
                    Name = a.Category.Name
                },
                Productivity = a.Productivity,
                OriginalName = a.OriginalFileName,
                FirstDetectionDate = a.FirstActivityDetectionDate,
                HasIcon = a.IconHash != null
            });
        }

        /// <summary>
        /// Mirrors the application projection, except that ApplicationType is Website and
        /// OriginalName takes the site's Host.
        /// </summary>
        private IQueryable<UnifiedApplication> GetApplicationsWeb()
        {
            return _websiteRepository.GetAll().Select(a => new UnifiedApplication
            {
                Id = a.Id,
                ApplicationType = UnifiedApplicationType.Website,
                FriendlyName = a.FriendlyName,
                Category = a.Category == null ? null : new SimpleCategory
                {
                    Id = a.Category.Id,
                    Name = a.Category.Name
                },
                Productivity = a.Productivity,
                OriginalName = a.Host,
                FirstDetectionDate = a.FirstActivityDetectionDate,
                HasIcon = a.IconHash != null
            });
        }

        /// <summary>
        /// Picks one catalogue source when a type is given. The switch returns directly for
        /// Application and Website, and anything else falls through to the combined query.
        /// </summary>
        public IQueryable<UnifiedApplication> GetApplications(UnifiedApplicationType? unifiedApplicationType)
        {
            if (unifiedApplicationType.HasValue)
            {
                switch (unifiedApplicationType.Value)
                {
                    case UnifiedApplicationType.Application:
                        return GetApplicationsApp();
                    case UnifiedApplicationType.Website:
                        return GetApplicationsWeb();
                }
            }

            // With no type, or a value not handled above, applications and websites are returned
            // together. Union removes entries that compare equal.
            var result = GetApplicationsWeb();

            return GetApplicationsApp().Union(result);
        }

        /// <summary>
        /// Unlike filters, order is used without a null check and must be supplied. Each filter is
        /// applied to both sources, so its expression must be valid for applications and websites
        /// alike.
        /// </summary>
        public IQueryable<UnifiedApplication> GetApplications(IEnumerable<IFilter<UnifiedApplication>> filters,
            IOrder<UnifiedApplication> order)
        {
            // Both sources are fetched through the typed overload so that the filters can be
            // attached to each query before the Union.
            var resultApplications = GetApplications(UnifiedApplicationType.Application);
            var resultWebsites = GetApplications(UnifiedApplicationType.Website);

            // A null filter list means no filtering. The list is materialised once and applied to
            // both sources before they are combined.
            if (filters != null)
            {
                var list = filters.ToList();
                // For filters [f1, f2], the applications query becomes apps.Where(f1).Where(f2).
                // The websites query gets the same chain on the next line.
                resultApplications = list.Aggregate(resultApplications,
                    (current, filter) => current.Where(filter.Filter));
                resultWebsites = list.Aggregate(resultWebsites, (current, filter) => current.Where(filter.Filter));
            }

            // Ordering runs on the combined set, so applications and websites sort together.
            return order.Order(resultApplications.Union(resultWebsites));
        }

        /// <summary>
        /// Converts the daily specification into usage filters and a usage ordering, then
        /// delegates. The dates stay nullable and are resolved in GetTimeOfUseUser.
        /// </summary>
        public Task<IQueryable<UnifiedApplicationUsageWithExceptionsDetails>> GetForUser(int userId,
            UnifiedApplicationUsageDailySpecification modelFilter, UnifiedApplicationUsageDailyOrdering modelOrder)
        {
            return GetTimeOfUseUser(userId, modelFilter.ActivityDateFrom, modelFilter.ActivityDateTo, modelFilter.GetUnifiedApplicationUsageFilters(), modelOrder.GetUnifiedApplicationUsageOrder());
        }


        /// <summary>
        /// This returns the ten longest-used items at the requested productivity level for a group,
        /// counting both applications and websites.
        /// </summary>
        public async Task<IQueryable<UnifiedApplicationsTimeSpentResponse>> GetTimeInTopTen(UnifiedApplicationsTimeSpent unifiedApplicationsTimeSpentDto)
        {
            // Member ids of the requested group limit which users' activity the two summary calls
            // include.
            List<int> allUsersInGroup =
                _groupsService.GetUsersInGroup(unifiedApplicationsTimeSpentDto.GroupId).Select(x => x.Id)
                    .ToList();

            // From and To are passed as they are, without the UTC-to-day conversion that
            // GetApplication and GetWebsite apply.
            var websitesActivity = await _productivityServiceCore.GetWebsitesActivitySummary(
                $"g{unifiedApplicationsTimeSpentDto.GroupId}", allUsersInGroup,
                unifiedApplicationsTimeSpentDto.From,
                unifiedApplicationsTimeSpentDto.To);

            // Application and website rows are both summarised for the same group key and range.
            // They are merged by the Union below before grouping.
            var applicationsActivity =
                await _productivityServiceCore.GetApplicationsActivitySummary(
                    $"g{unifiedApplicationsTimeSpentDto.GroupId}", allUsersInGroup,
                    unifiedApplicationsTimeSpentDto.From, unifiedApplicationsTimeSpentDto.To);

            // The full exception set is kept unfiltered here. Each row's projection narrows it to
            // the requested group and to the item's id and type.
            var exceptionQueryable = _activityExceptionsRepository.GetAll();
            // Collects the group ids of every group that any member belongs to, including the
            // requested one. Distinct keeps each id once.
            var user = _groupsService.GetUsersInGroup(unifiedApplicationsTimeSpentDto.GroupId).SelectMany(u => u.AllGroups).Select(ug => ug.UserGroupId).Distinct();

            var groupIds = user.ToList();
            // Only exceptions set by the other groups these users belong to are counted. Remove
            // drops just the first match, and Distinct above leaves at most one, so the requested
            // group is fully excluded.
            groupIds.Remove(unifiedApplicationsTimeSpentDto.GroupId);

            // Holds exceptions set in the members' other groups. It feeds
            // CountOfUsersWithException, which counts matching exceptions for the item, not
            // distinct users.
            var allExceptions = _activityExceptionsRepository.GetAll().Where(ex => groupIds.Contains(ex.GroupId));


            // Grouping by the pair of Application and IsException can give one item two rows, one
            // for exception activity and one for normal activity, with durations summed
            // separately. For example, 30 exception minutes and 50 normal minutes become rows of
            // 30 and 50.
            var response = applicationsActivity.Union(websitesActivity).GroupBy(x => new
                {x.Application, x.IsException}).Select(x => new UnifiedApplicationsTimeSpentResponse
            {
                Id = x.Key.Application.Id,
                TimeOfUse = x.Sum(o => o.Duration),
                Name = x.Key.Application.FriendlyName,
                IsExceptionInGroup = x.Key.Application.ApplicationType == UnifiedApplicationType.Application ? exceptionQueryable.OfType<ApplicationActivityException>().Any(a => a.ApplicationId == x.Key.Application.Id &&                                                                                                                                          a.GroupId == unifiedApplicationsTimeSpentDto.GroupId)
                : exceptionQueryable.OfType<WebsiteActivityException>().Any(a => a.WebsiteId == x.Key.Application.Id &&                                                                                                                                          a.GroupId == unifiedApplicationsTimeSpentDto.GroupId),
                ProductivityLevel = x.Key.IsException ? ProductivityLevel.Productive : x.Key.Application.Productivity,
                CountOfUsersWithException = !x.Key.IsException
                    ? x.Key.Application.ApplicationType == UnifiedApplicationType.Application ? allExceptions.OfType<ApplicationActivityException>().Count(a => a.ApplicationId == x.Key.Application.Id)
                    : allExceptions.OfType<WebsiteActivityException>().Count(a => a.WebsiteId == x.Key.Application.Id)
                    : 0
            }).Where(x => x.ProductivityLevel == unifiedApplicationsTimeSpentDto.ProductivityLevel).OrderByDescending(x=>x.TimeOfUse).Take(10);

            // Exception rows are reported as Productive with a count of 0. Normal rows keep the
            // item's own level and count the other groups' exceptions. For an Unproductive item
            // with 30 exception minutes and 50 normal minutes, a request for Productive returns
            // only the 30 row, and a request for Unproductive returns only the 50 row. Take(10)
            // follows the descending sort, so fewer rows than ten come back when fewer match.
            return response.AsQueryable();
        }

        /// <summary>
        /// Works from a single user id. With a full date range it computes that user's time per
        /// item. Otherwise it lists the catalogue with zero time. The filter list is enumerated
        /// unconditionally, so it must not be null, because Aggregate on null throws
        /// ArgumentNullException.
        /// </summary>
        public async Task<IQueryable<UnifiedApplicationsForGroup>> GetUnifiedApplicationsForGroups(
            int userId, DateTime? filterActivityDateFrom, DateTime? filterActivityDateTo,
            IEnumerable<IFilter<UnifiedApplicationsForGroup>> filterAsEnumerableFilters,
            IOrder<UnifiedApplicationsForGroup> ordering)
        {
            IQueryable<UnifiedApplicationsForGroup> resultApplications;
            // Time of use is computed only for a complete date range. Otherwise the whole
            // catalogue is returned with TimeOfUse 0.
            if (filterActivityDateFrom.HasValue && filterActivityDateTo.HasValue)
            {
                // Rows from this branch carry per-item totals for the user and an
                // IsExceptionInGroup flag taken from all of the user's groups.
                resultApplications =
                    await GetUnifiedApplicationsWithTimeForEachUser(userId, filterActivityDateFrom.Value,
                        filterActivityDateTo.Value);
            }
            else
            {
                // Rows from this branch never set IsExceptionInGroup or FirstTimeDetection, so
                // both keep their default values.
                resultApplications = GetWithoutTimeOfUse();
            }

            // Filters are chained, so an item must pass all of them.
            resultApplications = filterAsEnumerableFilters.Aggregate(resultApplications,
                (current, filter) => current.Where(filter.Filter));

            // Ordering runs after all filters, on whichever row set the date check selected.
            return ordering.Order(resultApplications);
        }

        /// <summary>
        /// Follows the same steps as GetApplication, but reads the website repository and the
        /// website summary. OriginalName takes the Host.
        /// </summary>
        public async Task<UnifiedApplicationsTimeOfUseResponse> GetWebsite(UnifiedApplicationsTimeOfUse applicationUseCriteria)
        {
            // Precondition: the id must resolve to a website record, because its members are read
            // directly below.
            var websiteDetails = _websiteRepository.Get(applicationUseCriteria.Id);
            var response = new UnifiedApplicationsTimeOfUseResponse()
            {
                Application = new UnifiedApplication
                {
                    HasIcon = websiteDetails.IconHash != null,
                    ApplicationType = UnifiedApplicationType.Website,
                    Id = websiteDetails.Id,
                    FriendlyName = websiteDetails.FriendlyName,
                    Category = websiteDetails.Category != null ? new SimpleCategory()
                    {
                        Id = websiteDetails.Category.Id,
                        Name = websiteDetails.Category.Name
                    } : null,
                    FirstDetectionDate = websiteDetails.FirstActivityDetectionDate,
                    Productivity = websiteDetails.Productivity,
                    OriginalName = websiteDetails.Host
                }
            };
            List<int> allUsersInGroup =
                _groupsService.GetUsersInGroup(applicationUseCriteria.GroupId).Select(
                        x => x.Id)
                    .ToList();

            // Open bounds widen to DateTime.MinValue and DateTime.MaxValue in the same way as in
            // GetApplication.
            var from = applicationUseCriteria.From.HasValue ? DateTimeHelper.ConvertDateTimeFromUtcToDay(applicationUseCriteria.From.Value) : DateTime.MinValue;
            var to = applicationUseCriteria.To.HasValue ? DateTimeHelper.ConvertDateTimeFromUtcToDay(applicationUseCriteria.To.Value) : DateTime.MaxValue;
            // Only rows whose item id equals the requested id remain, sorted by Duration ascending
            // before the helper fills the response.
            var resultActivities = (await _productivityServiceCore
                .GetWebsitesActivitySummary($"g{applicationUseCriteria.GroupId}", allUsersInGroup, from, to)).Where(x => x.Application.Id == applicationUseCriteria.Id).OrderBy(x => x.Duration);

            // Sets TotalTime and appends one user entry per remaining row.
            GetTimeOfUse(resultActivities, response);

            return response;
        }

        /// <summary>
        /// This builds one row per item, and per matching group exception, with the group's total
        /// duration and both exception markers.
        /// </summary>
        private async Task<IEnumerable<UnifiedApplicationUsageGroupDaily>> GetTimeOfUse(int groupId, DateTime? startDateTime, DateTime? endDateTime)
        {
            // Member ids scope both summary calls to this group's users.
            List<int> allUsersInGroup =
                _groupsService.GetUsersInGroup(groupId).Select(x => x.Id)
                    .ToList();

            // Both lists are assigned in either branch below, so they are always set before the
            // merge.
            IList<UnifiedApplicationActivity> websitesActivity;
            IList<UnifiedApplicationActivity> applicationsActivity;
            // A date range is used only when both bounds are given. If either is missing, all
            // recorded activity is read.
            if (startDateTime.HasValue && endDateTime.HasValue)
            {
                // A complete range is passed through unchanged, without conversion.
                websitesActivity = await _productivityServiceCore.GetWebsitesActivitySummary(
                    $"g{groupId}", allUsersInGroup, startDateTime.Value,
                    endDateTime.Value);

                applicationsActivity = await _productivityServiceCore.GetApplicationsActivitySummary($"g{groupId}",
                    allUsersInGroup, startDateTime.Value, endDateTime.Value);
            }
            else
            {
                // A partial or missing range falls back to DateTime.MinValue through
                // DateTime.MaxValue for both sources.
                websitesActivity = await _productivityServiceCore.GetWebsitesActivitySummary(
                    $"g{groupId}", allUsersInGroup, DateTime.MinValue,
                    DateTime.MaxValue);

                applicationsActivity = await _productivityServiceCore.GetApplicationsActivitySummary($"g{groupId}",
                    allUsersInGroup, DateTime.MinValue, DateTime.MaxValue);
            }

            // These are only query definitions. They are evaluated while the joins below are
            // enumerated.
            var appExceptions = _activityExceptionsRepository.GetAll()
                .Where(exc => exc.GroupId == groupId)
                .OfType<ApplicationActivityException>();
            // The group filter runs before OfType, so this query holds only the requested group's
            // website exceptions.
            var webExceptions = _activityExceptionsRepository.GetAll()
                .Where(exc => exc.GroupId == groupId)
                .OfType<WebsiteActivityException>();

            // An activity marks "exception by other members" only when it is flagged as an
            // exception and the item is not already Productive. After grouping per item, one such
            // activity is enough, since the sum is greater than 0.
            var unifiedTimesSpent = websitesActivity.Concat(applicationsActivity).Select(a => new
            { Application = a.Application, HasUserExceptions = a.IsException && a.Application.Productivity != ProductivityLevel.Productive ? 1 : 0, a.Duration })
                .GroupBy(x => new { x.Application }).Select(a => new
                { Application = a.Key.Application, Duration = a.Sum(x => x.Duration), IsExceptionByOtherMembers = a.Sum(x => x.HasUserExceptions) > 0 }).GroupJoin(appExceptions, app => app.Application.Id, exc => exc.ApplicationId, (app, appExcs) => new { app, AppExcs = appExcs })
                .SelectMany(ex => ex.AppExcs.DefaultIfEmpty(), (app, exc) => new { app, AppExc = exc })
                .GroupJoin(webExceptions, app => app.app.app.Application.Id, exc => exc.WebsiteId, (app, excs) =>
                    new { app.app, app.AppExc, WebExcs = excs })
                .SelectMany(ex => ex.WebExcs.DefaultIfEmpty(), (app, exc) => new { ApplicationWithDetails = app.app.app, WebExc = exc, app.AppExc }).Select(x => new UnifiedApplicationUsageGroupDaily()
                {
                    Application = new UnifiedApplicationGroup()
                    {
                        Id = x.ApplicationWithDetails.Application.Id,
                        FriendlyName = x.ApplicationWithDetails.Application.FriendlyName,
                        Category = x.ApplicationWithDetails.Application.Category,
                        Productivity = x.ApplicationWithDetails.Application.Productivity,
                        ApplicationType = x.ApplicationWithDetails.Application.ApplicationType,
                        HasIcon = x.ApplicationWithDetails.Application.HasIcon,
                        FirstDetectionDate = x.ApplicationWithDetails.Application.FirstDetectionDate,
                        OriginalName = x.ApplicationWithDetails.Application.OriginalName,
                        IsExceptionInGroup = x.ApplicationWithDetails.Application.ApplicationType == UnifiedApplicationType.Application ? x.AppExc?.Id : x.WebExc?.Id,
                        IsExceptionByOtherMembers = x.ApplicationWithDetails.Application.ApplicationType == UnifiedApplicationType.Application ? (x.AppExc == null && x.ApplicationWithDetails.Application.Productivity != ProductivityLevel.Productive && x.ApplicationWithDetails.IsExceptionByOtherMembers) : (x.WebExc == null && x.ApplicationWithDetails.Application.Productivity != ProductivityLevel.Productive && x.ApplicationWithDetails.IsExceptionByOtherMembers)
                    },
                    Duration = x.ApplicationWithDetails.Duration
                });

            // Two left joins run over every item, one on ApplicationId and one on WebsiteId. Each
            // item with k matching exceptions yields k rows, each repeating the item's full
            // Duration. IsExceptionInGroup takes the exception id from the join that matches the
            // item's type. For example, a Neutral website with activities of 20 (exception) and 40
            // (normal) minutes and no group exception gives one row: Duration 60,
            // IsExceptionInGroup null and IsExceptionByOtherMembers true.
            return unifiedTimesSpent;
        }

        /// <summary>
        /// Totals Duration over all rows and appends one entry per row to the response's existing
        /// UsersWithException list. A user with several rows therefore gets several entries. Each
        /// entry triggers its own _userService.Get call.
        /// </summary>
        void GetTimeOfUse(IEnumerable<UnifiedApplicationActivity> resultActivities, UnifiedApplicationsTimeOfUseResponse response)
        {
            // The sequence is enumerated twice, once for the total and once for the list. Every
            // activity row adds one entry, whether or not it is an exception.
            response.TotalTime = resultActivities.Sum(x => x.Duration);
            // ToList fixes the rows before the loop, so the entries are built from one
            // materialised pass.
            foreach (var groupedUser in resultActivities.ToList())
            {
                // The entry keeps the row's own Duration and IsException, so exception and normal
                // time for one user stay separate.
                response.UsersWithException.Add(new UnifiedApplicationsTimeOfUseUser()
                {
                    User = _userService.Get(groupedUser.UserId),
                    ActivityTime = groupedUser.Duration,
                    IsException = groupedUser.IsException
                });
            }
        }

        /// <summary>
        /// Filters are handed to the user productivity service with the range, and only the
        /// ordering is applied here, to whatever that service returns.
        /// </summary>
        private async Task<IQueryable<UnifiedApplicationUsageWithExceptionsDetails>> GetTimeOfUseUser(int userId, DateTime? startDateTime,
            DateTime? endDateTime, IEnumerable<IFilter<UnifiedApplicationUsage>> filters,
            IOrder<UnifiedApplicationUsageWithExceptionsDetails> order)
        {
            IQueryable<UnifiedApplicationUsageWithExceptionsDetails> userApplication;
            // ToLocalTime is applied only on this branch. Its result depends on each value's Kind
            // and the server's time zone.
            if (startDateTime.HasValue && endDateTime.HasValue)
            {
                // Both bounds are converted to local time before the query. Without both bounds,
                // the full range is used.
                userApplication = await _userProductivityService.GetUserApplication(userId,
                    startDateTime.Value.ToLocalTime(), endDateTime.Value.ToLocalTime(), filters);
            }
            else
            {
                // An incomplete range is replaced by MinValue to MaxValue without conversion.
                userApplication = await _userProductivityService.GetUserApplication(userId, DateTime.MinValue,
                    DateTime.MaxValue, filters);
            }

            // The order object must be non-null, because it is called directly.
            return order.Order(userApplication);
        }

        /// <summary>
        /// Produces one row per item for one user over a fixed range. Time comes from summaries
        /// keyed by "u" plus the user id, and exception flags come from any group the user belongs
        /// to.
        /// </summary>
        private async Task<IQueryable<UnifiedApplicationsForGroup>> GetUnifiedApplicationsWithTimeForEachUser(int userId, DateTime startDateTime, DateTime endDateTime)
        {
            // The single user stands in for a group, so the same summary calls can be reused.
            List<int> allUsersInGroup = new List<int> { userId };

            // The user's own id is the only entry in the user list passed with the "u" key.
            var websitesActivity = await _productivityServiceCore.GetWebsitesActivitySummary(
                $"u{userId}", allUsersInGroup, startDateTime,
                endDateTime);

            // Application rows use the same key and range as the website rows above.
            var applicationsActivity =
                await _productivityServiceCore.GetApplicationsActivitySummary($"u{userId}",
                    allUsersInGroup, startDateTime,
                    endDateTime);

            // All of the user's groups count. An exception in any of them marks the item.
            List<int> groupIds =
                _userService.Get(userId)
                    .AllGroups.Select(x => x.UserGroupId).ToList();

            // The unfiltered exception set is narrowed inside each row's projection to the item's
            // id and the user's group ids.
            var activityExceptions = _activityExceptionsRepository.GetAll();

            // Union runs on the activity rows before grouping, and grouping merges them per item.
            // TimeOfUse is the item's total across exception and normal activity.
            var response = applicationsActivity.Union(websitesActivity)
                .GroupBy(x => new { x.Application }).Select(x => new UnifiedApplicationsForGroup
                {
                    Id = x.Key.Application.Id,
                    Name = x.Key.Application.FriendlyName,
                    Category = x.Key.Application.Category,
                    ProductivityLevel = x.Key.Application.Productivity,
                    TimeOfUse = x.Sum(p => p.Duration),
                    ApplicationType = x.Key.Application.ApplicationType,
                    IsExceptionInGroup = x.Key.Application.ApplicationType == UnifiedApplicationType.Application ? activityExceptions.OfType<ApplicationActivityException>().Any(a => a.ApplicationId == x.Key.Application.Id && groupIds.Contains(a.GroupId)) : activityExceptions.OfType<WebsiteActivityException>().Any(a => a.WebsiteId == x.Key.Application.Id && groupIds.Contains(a.GroupId)),
                    FirstTimeDetection = x.Key.Application.FirstDetectionDate
                }); ;

            // For an application used for 10 exception minutes and 25 normal minutes, one row
            // comes back with TimeOfUse 35. IsExceptionInGroup is true if any of the user's groups
            // holds an exception for that application id.
            return response.AsQueryable();
        }

        /// <summary>
        /// Each item is listed with TimeOfUse 0. Applications are listed first, then websites, with
        /// duplicates kept.
        /// </summary>
        IQueryable<UnifiedApplicationsForGroup> GetWithoutTimeOfUse()
        {
            // Applications are projected with TimeOfUse fixed at 0 and a SimpleCategory only when
            // a category is set.
            var result = _applicationRepository.GetAll().Select(x => new UnifiedApplicationsForGroup()
            {
                Id = x.Id,
                Category = x.Category == null ? null : new SimpleCategory() { Id = x.Category.Id, Name = x.Category.Name },
                Name = x.FriendlyName,
                ApplicationType = UnifiedApplicationType.Application,
                ProductivityLevel = x.Productivity,
                TimeOfUse = 0
            });
            // Websites use the same shape, with ApplicationType set to Website.
            var websites = _websiteRepository.GetAll().Select(x => new UnifiedApplicationsForGroup()
            {
                Id = x.Id,
                Category = x.Category == null ? null : new SimpleCategory() { Id = x.Category.Id, Name = x.Category.Name },
                Name = x.FriendlyName,
                ApplicationType = UnifiedApplicationType.Website,
                ProductivityLevel = x.Productivity,
                TimeOfUse = 0
            });

            // Concat keeps the result a single composable query over both repositories. Filters
            // and ordering added later apply to both parts.
            result = result.Concat(websites);

            return result;
        }

        /// <summary>
        /// Each item is listed with a null Duration, meaning no usage was measured. A null Category
        /// stays null.
        /// </summary>
        IQueryable<UnifiedApplicationUsageGroupDaily> GetWithoutTimeUse()
        {
            // Unlike GetWithoutTimeOfUse, these rows set HasIcon from the icon hash.
            // FirstDetectionDate and OriginalName are left unset.
            var result = _applicationRepository.GetAll().Select(x => new UnifiedApplicationUsageGroupDaily
            {
                Application = new UnifiedApplicationGroup()
                {
                    Id = x.Id,
                    Category = x.Category == null ? null : new SimpleCategory()
                    { Id = x.Category.Id, Name = x.Category.Name },
                    FriendlyName = x.FriendlyName,
                    ApplicationType = UnifiedApplicationType.Application,
                    Productivity = x.Productivity,
                    HasIcon = x.IconHash != null
                },
                Duration = null
            });
            // Website rows mirror the application rows, with ApplicationType set to Website.
            var websites = _websiteRepository.GetAll().Select(x => new UnifiedApplicationUsageGroupDaily()
            {
                Application = new UnifiedApplicationGroup()
                {
                    Id = x.Id,
                    Category = x.Category == null ? null : new SimpleCategory()
                    { Id = x.Category.Id, Name = x.Category.Name },
                    FriendlyName = x.FriendlyName,
                    ApplicationType = UnifiedApplicationType.Website,
                    Productivity = x.Productivity,
                    HasIcon = x.IconHash != null
                },
                Duration = null
            });

            // Concat appends the website rows after the application rows, so items from the two
            // sources with equal ids both remain.
            result = result.Concat(websites);

            return result;
        }
    }
}
