/*
 * Reads applications and their daily application and website activity from repositories, shapes
 * them into query results for grids, summaries, per-user usage and productivity counts, and
 * applies edits to applications. Most query methods build IQueryable pipelines and return them
 * unevaluated, so their filters, joins and sums run only when the caller enumerates them.
 * Application durations prefer DurationWithoutWebsites and fall back to Duration; the summary and
 * grid queries also clamp negative values to zero. The groups service narrows activity to a
 * group's users and decides which exceptions attach to a row, while the user service supplies the
 * users joined to usage totals. The edit methods call repository update operations or assign
 * properties on a loaded entity.
 */
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Applications.Filters;
using Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Icons;
using Tallarel.BusinessView.RestModels.Application;
using Tallarel.BusinessView.RestModels.Resources.ActivityExceptions;
using Tallarel.BusinessView.Utils;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Websites;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Service;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Applications
{
    using ProductivityLevel = Tallarel.BusinessView.DomainModel.ProductivityLevel;
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// All dependencies arrive through the constructor and are held in readonly fields, so the
    /// service keeps no other state between calls.
    /// </summary>
    public class ApplicationService : IApplicationService, IUniqueValuesSevice<Application>
    {
		/// <summary>
		/// Source of application entities, used for lookups, inserts and the category, productivity
		/// and name edits.
		/// </summary>
		private readonly IApplicationRepository _applicationRepository;
        private readonly IApplicationIconRepository _iconRepository;
        /// <summary>
        /// Per-user, per-day application activity rows, which carry Duration and the optional
        /// DurationWithoutWebsites used in every time total here.
        /// </summary>
        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;
        private readonly IUserDailyWebsiteActivityRepository _userDailyWebsiteActivityRepository;
        /// <summary>
        /// Resolves the users in a group and the groups of a user, which decide whose activity is
        /// counted and which exceptions are shown.
        /// </summary>
        private readonly IGroupsService _groupsService;
        /// <summary>
        /// Supplies the user set that per-user usage totals are inner-joined against.
        /// </summary>
        private readonly IUserService _userService;


        public ApplicationService(IApplicationRepository applicationRepository,
            IUserDailyWebsiteActivityRepository userDailyWebsiteActivityRepository,
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository,
            IGroupsService groupsService, IUserService userService, IApplicationIconRepository iconRepository)
        {
            _applicationRepository = applicationRepository;
            _userDailyWebsiteActivityRepository = userDailyWebsiteActivityRepository;
            _userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            _groupsService = groupsService;
            _iconRepository = iconRepository;
            _userService = userService;
		}

        /// <summary>
        /// Looks for an application with the same ProductName, Company and OriginalFileName. If one
        /// exists, the caller's reference is replaced with the stored entity and the method returns
        /// false. Otherwise the new item is added and it returns true. SingleOrDefault throws if
        /// more than one stored application matches the triple.
        /// </summary>
        public bool AddIfNotExists(ref Application itemToAdd)
        {
            // The three keys are copied into locals because a lambda cannot capture a ref
            // parameter.
            var productName = itemToAdd.ProductName;
            var company = itemToAdd.Company;
            var originalFileName = itemToAdd.OriginalFileName;

            var result = _applicationRepository.GetAll().SingleOrDefault(application =>
                application.ProductName == productName && application.Company == company && application.OriginalFileName == originalFileName);

            if (result != null)
            {
                itemToAdd = result;
                return false;
            }

            _applicationRepository.Add(itemToAdd);
            return true;
        }

        public Application Get(int id)
        {
            // The boolean from TryGet is discarded, so the caller gets whatever TryGet writes to
            // the out value when the id is unknown. GetIcon and UpdateIconHash use that value
            // without checking it.
            _applicationRepository.TryGet(id, out var entity);

            return entity;
        }

        /// <summary>
        /// Left-joins every application to its filtered activity rows, so an application with no
        /// matching activity still yields a summary. Each row contributes DurationWithoutWebsites
        /// clamped at zero, or Duration when that is null. For example, rows of -5 without websites
        /// and a null value with Duration 30 give 0 + 30 = 30.
        /// </summary>
        public IQueryable<UnifiedApplicationActivitySummary> Get(IEnumerable<IFilter<UserDailyApplicationActivity>> filters)
        {
            var data = _userDailyApplicationActivityRepository.Get(filters);
            // Projects each application into the unified shape first. Category stays null when the
            // application has none, and HasIcon is true whenever an icon hash is stored.
            return _applicationRepository.GetAll().Select(a => new UnifiedApplication
            {
                Id = a.Id,
                FriendlyName = a.FriendlyName,
                Productivity = a.Productivity,
                ApplicationType = UnifiedApplicationType.Application,
                Category = a.Category == null ? null : new SimpleCategory { Id = a.Category.Id, Name = a.Category.Name },
                FirstDetectionDate = a.FirstActivityDetectionDate,
                HasIcon = a.IconHash != null,
                OriginalName = a.OriginalFileName
            })
                .GroupJoin(data, w => w.Id, a => a.Application_Id,
                    (w, a) => new
                    {
                        UnifiedApplication = w,
                        Activity = a
                    })
                .SelectMany(w => w.Activity.DefaultIfEmpty(),
                    (w, a) => new
                    {
                        Application = w.UnifiedApplication,
                        Duration = a.DurationWithoutWebsites != null ? (a.DurationWithoutWebsites.Value < 0 ? 0 : a.DurationWithoutWebsites.Value) : a.Duration
                    }).GroupBy(a => a.Application).Select(k => new UnifiedApplicationActivitySummary
                    {
                        Application = k.Key,
                        Duration = (long?)k.Sum(v => v.Duration)
                    });
        }

        /// <summary>
        /// Exact match on all three identifying fields. Returns null when nothing matches and
        /// throws when several do.
        /// </summary>
        public Application Get(string originalFileName, string productName, string company)
        {
            return _applicationRepository.GetAll()
                .SingleOrDefault(x => x.OriginalFileName == originalFileName &&
                                      x.ProductName == productName &&
                                      x.Company == company);
        }

        /// <summary>
        /// Builds one grid row per application used by members of the group, from the filtered
        /// activity. The time total is filled only when both date filters are present, and the
        /// exception column shows the first exception registered for this group and application, or
        /// null.
        /// </summary>
        public IQueryable<ApplicationGridForGroupViewModel> GetByGroupId(IEnumerable<IFilter<UserDailyApplicationActivity>> asEnumerableFilters, int groupId)
        {
            // Materialized once because the filters are read twice: by the repository query and by
            // the date-filter checks below.
            var listFilters = asEnumerableFilters.ToList();
            var userDA = _userDailyApplicationActivityRepository.Get(listFilters);
            // Member ids are loaded into a list so the following Where tests each activity row's
            // UserId against a fixed set.
            var listUserIds = _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToList();

            var result = userDA.Where(x => listUserIds.Contains(x.UserId)).GroupBy(p => p.Application);

            // The type comparison is exact, so a subclass of either date filter does not count.
            // Without both bounds, Activity is left null instead of summing an open-ended range.
            var calculateTotal = listFilters.Any(x => x.GetType() == typeof(ActivityDateFromFilter))
                                 && listFilters.Any(x => x.GetType() == typeof(ActivityDateToFilter));

            return result.Select(x => new ApplicationGridForGroupViewModel()
            {
                Activity = calculateTotal ? new ApplicationGridActivityData()
                {
                    TotalTime = (long)x.Sum(o => o.DurationWithoutWebsites != null
                        ? (o.DurationWithoutWebsites.Value < 0 ? 0 : o.DurationWithoutWebsites.Value)
                        : o.Duration)
                } : null,
                FriendlyName = x.Key.FriendlyName,
                OriginalName = x.Key.OriginalFileName,
                Category = new Category()
                {
                    Name = x.Key.Category.Name,
                    Id = x.Key.Category.Id.ToString()
                },
                ProductivityType = x.Key.Productivity,
                Id = x.Key.Id,
                ApplicationType = ApplicationType.Application,
                Exception = x.Key.Exceptions
                    .Where(p => p.GroupId == groupId && p.ApplicationId == x.Key.Id)
                    .Select(p => new ActivityException
                    {
                        Id = p.Id.ToString()
                    })
                    .FirstOrDefault()
            });
        }

        /// <summary>
        /// Resolves the application by id and then fetches its icon by the stored icon hash.
        /// </summary>
        public DomainModel.AppIcons.ApplicationIcon GetIcon(int applicationId)
        {
            var application = Get(applicationId);

            return _iconRepository.Get(application.IconHash);
        }

        /// <summary>
        /// Counts activity rows per productivity level for websites and applications together
        /// within the inclusive date range. Rows are counted, not distinct items: one application
        /// used by three users on two days adds six.
        /// </summary>
        public ApplicationStatisticsModel GetStats(GetStats model)
        {
            // Require.NotEmpty guards the model and is given a factory that builds a
            // NotFoundException.
            Require.NotEmpty(model, () => new NotFoundException<ApplicationStatisticsModel>(ExceptionType.Undefined));

            // A start date after the end date is rejected before any query runs.
            if (model.ActivityDateFrom > model.ActivityDateTo)
            {
                throw new ArgumentException<ApplicationStatisticsModel>("Argument mismatch", ExceptionType.Undefined);
            }

            // Both bounds are truncated to their dates, and StartOfUnit is compared inclusively on
            // both ends.
            var websiteResult = _userDailyWebsiteActivityRepository.GetAll().Where(x =>
                x.StartOfUnit >= model.ActivityDateFrom.Date && x.StartOfUnit <= model.ActivityDateTo.Date)
                .Select(x => x.Website).GroupBy(x => x.Productivity).Select(x => new
                {
                    Level = x.Key,
                    Count = x.Count()
                }).ToList();

            var applicationResult = _userDailyApplicationActivityRepository.GetAll().Where(x =>
                    x.StartOfUnit >= model.ActivityDateFrom.Date && x.StartOfUnit <= model.ActivityDateTo.Date)
                .Select(x => x.Application).GroupBy(x => x.Productivity).Select(x => new
                {
                    Level = x.Key,
                    Count = x.Count()
                }).ToList();

            // Website and application counts are concatenated so each level sums over both. For
            // example, 2 neutral website rows plus 3 neutral application rows give 5.
            var stats = websiteResult.Concat(applicationResult).ToList();

            return new ApplicationStatisticsModel()
            {
                CountOfNeutralApps =
                    stats.Where(x => x.Level == ProductivityLevel.Neutral).Sum(x => x.Count),
                CountOfUnProductiveApps =
                    stats.Where(x => x.Level == ProductivityLevel.UnProductive).Sum(x => x.Count),
                CountOfProductivityApps =
                    stats.Where(x => x.Level == ProductivityLevel.Productive).Sum(x => x.Count),
            };
        }

        /// <summary>
        /// Counts grid rows per productivity level. ToDictionary runs the query, and a level with
        /// no rows is reported as 0. Levels other than the three read here are not reported.
        /// </summary>
        public DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<ApplicationGridForGroupViewModel> appResult)
        {
            var productivityGroups = appResult.GroupBy(x => x.ProductivityType );

            var stats = productivityGroups.Select(x =>
            new
            {
                Key = x.Key,
                count = x.Count()
            }).ToDictionary(k => k.Key, v => v.count);

            return new DomainModel.DTO.Applications.ApplicationStatisticsModel()
            {
                CountOfNeutralApps =
                    stats.ContainsKey(ProductivityLevel.Neutral) ? stats[ProductivityLevel.Neutral] : 0,
                CountOfUnProductiveApps =
                    stats.ContainsKey(ProductivityLevel.UnProductive) ? stats[ProductivityLevel.UnProductive] : 0,
                CountOfProductivityApps =
                    stats.ContainsKey(ProductivityLevel.Productive) ? stats[ProductivityLevel.Productive] : 0,
            };
        }

        /// <summary>
        /// Same counting over unified summaries. Since Get with filters returns every application,
        /// including those without activity, this counts all applications by level.
        /// </summary>
        public DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<UnifiedApplicationActivitySummary> appResult)
        {
            var productivityGroups = appResult.GroupBy(x => x.Application.Productivity);

            var stats = productivityGroups.Select(x =>
            new
            {
                Key = x.Key,
                count = x.Count()
            }).ToDictionary(k => k.Key, v => v.count);

            return new DomainModel.DTO.Applications.ApplicationStatisticsModel()
            {
                CountOfNeutralApps =
                    stats.ContainsKey(ProductivityLevel.Neutral) ? stats[ProductivityLevel.Neutral] : 0,
                CountOfUnProductiveApps =
                    stats.ContainsKey(ProductivityLevel.UnProductive) ? stats[ProductivityLevel.UnProductive] : 0,
                CountOfProductivityApps =
                    stats.ContainsKey(ProductivityLevel.Productive) ? stats[ProductivityLevel.Productive] : 0,
            };
        }

        /// <summary>
        /// Same per-level counting, keyed on the productivity of each daily usage group's
        /// application.
        /// </summary>
        public DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<UnifiedApplicationUsageGroupDaily> unifiedApplicationUsageGroupQueryable)
        {
            var productivityGroups = unifiedApplicationUsageGroupQueryable.GroupBy(x => x.Application.Productivity);

            var stats = productivityGroups.Select(k =>
            new
            {
                Key = k.Key,
                Count = k.Count()
            }).ToDictionary(k => k.Key, v => v.Count);

            return new DomainModel.DTO.Applications.ApplicationStatisticsModel()
            {
                CountOfNeutralApps =
                    stats.ContainsKey(ProductivityLevel.Neutral) ? stats[ProductivityLevel.Neutral] : 0,
                CountOfUnProductiveApps =
                    stats.ContainsKey(ProductivityLevel.UnProductive) ? stats[ProductivityLevel.UnProductive] : 0,
                CountOfProductivityApps =
                    stats.ContainsKey(ProductivityLevel.Productive) ? stats[ProductivityLevel.Productive] : 0,
            };
        }

        /// <summary>
        /// Same per-level counting over unified usage items, with absent levels reported as 0.
        /// </summary>
        public DomainModel.DTO.Applications.ApplicationStatisticsModel GetStats(IQueryable<UnifiedApplicationUsage> result)
        {
            var productivityGroups = result.GroupBy(x => x.Application.Productivity);

            var stats = productivityGroups.Select(k =>
            new
            {
                Key = k.Key,
                Count = k.Count()
            }).ToDictionary(k => k.Key, v => v.Count);

            return new DomainModel.DTO.Applications.ApplicationStatisticsModel()
            {
                CountOfNeutralApps =
                    stats.ContainsKey(ProductivityLevel.Neutral) ? stats[ProductivityLevel.Neutral] : 0,
                CountOfUnProductiveApps =
                    stats.ContainsKey(ProductivityLevel.UnProductive) ? stats[ProductivityLevel.UnProductive] : 0,
                CountOfProductivityApps =
                    stats.ContainsKey(ProductivityLevel.Productive) ? stats[ProductivityLevel.Productive] : 0,
            };
        }

        /// <summary>
        /// Single-user form of the group grid: one row per application the user ran under the
        /// filters. An exception is shown when it belongs to any group the user is in.
        /// </summary>
        public IQueryable<ApplicationGridForGroupViewModel> GetUserApplications(IEnumerable<IFilter<UserDailyApplicationActivity>> filterAsEnumerableFilters, int userId)
        {
            var listFilters = filterAsEnumerableFilters.ToList();
            var userDA = _userDailyApplicationActivityRepository.Get(listFilters);

            var result = userDA.Where(x => x.UserId == userId).GroupBy(p => p.Application);

            // As in the group grid, the total is computed only when both exact date filter types
            // are present.
            var mustCalculateTotal = listFilters.Any(x => x.GetType() == typeof(ActivityDateFromFilter))
                         && listFilters.Any(x => x.GetType() == typeof(ActivityDateToFilter));

            // Group ids are loaded into a list so each exception's GroupId can be tested for
            // membership inside the query.
            var groupIds = _groupsService.GetGroupsByUser(userId).Select(x => x.UserGroupId).ToList();

            return result.Select(x => new ApplicationGridForGroupViewModel()
            {
                Activity = mustCalculateTotal ? new ApplicationGridActivityData()
                {
                    TotalTime = (long)x.Sum(o => o.DurationWithoutWebsites != null
                        ? (o.DurationWithoutWebsites.Value < 0 ? 0 : o.DurationWithoutWebsites.Value)
                        : o.Duration)
                } : null,
                FriendlyName = x.Key.FriendlyName,
                OriginalName = x.Key.OriginalFileName,
                Category = new Category()
                {
                    Name = x.Key.Category.Name,
                    Id = x.Key.Category.Id.ToString()
                },
                ProductivityType = x.Key.Productivity,
                Id = x.Key.Id,
                ApplicationType = ApplicationType.Application,
                Exception = x.Key.Exceptions
                    .Where(p => groupIds.Contains(p.GroupId) && p.ApplicationId == x.Key.Id)
                    .Select(p => new ActivityException
                    {
                        Id = p.Id.ToString()
                    })
                    .FirstOrDefault()
            });
        }

        /// <summary>
        /// Totals one application's activity per user in an optional date range, joins the totals
        /// to known users, then applies the caller's filters and ordering. Here
        /// DurationWithoutWebsites is used as stored when present, with no clamping, and Duration
        /// otherwise.
        /// </summary>
        public IQueryable<UserUnifiedApplicationUsage> GetUserApplicationUsage(int applicationId,
            DateTime? from, DateTime? to, IEnumerable<IFilter<UserUnifiedApplicationUsage>> filters, IOrder<UserUnifiedApplicationUsage> order)
        {
            var appUsages = _userDailyApplicationActivityRepository.GetAll().Where(a => a.Application_Id == applicationId);
            if (from.HasValue)
            {
                // The lower bound is converted to its day start and kept inclusive.
                var dayFrom = DateTimeHelper.ConvertDateTimeFromUtcToDay(from.Value);
                appUsages = appUsages.Where(a => a.StartOfUnit >= dayFrom);
            }

            if (to.HasValue)
            {
                // The upper bound becomes the start of the following day and is exclusive, so
                // every row on the last day is kept. A "to" value anywhere within a day admits
                // rows up to, but not including, the next day.
                var dayTo = DateTimeHelper.ConvertDateTimeFromUtcToDay(to.Value).AddDays(1);
                appUsages = appUsages.Where(a => a.StartOfUnit < dayTo);
            }

            var users = _userService.GetUsers();

            // The join is inner, so totals for user ids absent from GetUsers are dropped.
            var query = appUsages
                .GroupBy(u => u.UserId)
                .Select(x => new
                {
                    x.Key,
                    Duration = x.Sum(a => a.DurationWithoutWebsites != null ? a.DurationWithoutWebsites.Value : a.Duration)
                })
                .Join(users, x => x.Key, y => y.Id, (x, y) => new UserUnifiedApplicationUsage()
                {
                    User = y,
                    Duration = x.Duration
                });

            // Filters are chained with Where in sequence, which ANDs them. An empty filter list
            // leaves the query unchanged.
            query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));

            // Ordering is applied last, after all filters.
            return order.Order(query);
        }

        /// <summary>
        /// Website counterpart of the application usage query, with the same day-bound handling. It
        /// sums Duration only, since website rows are not split by websites.
        /// </summary>
        public IQueryable<UserUnifiedApplicationUsage> GetUserWebsiteUsage(int websiteId,
            DateTime? from, DateTime? to, IEnumerable<IFilter<UserUnifiedApplicationUsage>> filters, IOrder<UserUnifiedApplicationUsage> order)
        {
            var websiteUsages = _userDailyWebsiteActivityRepository.GetAll().Where(a => a.Website_Id == websiteId);
            if (from.HasValue)
            {
                var dayFrom = DateTimeHelper.ConvertDateTimeFromUtcToDay(from.Value);
                websiteUsages = websiteUsages.Where(a => a.StartOfUnit >= dayFrom);
            }

            if (to.HasValue)
            {
                var dayTo = DateTimeHelper.ConvertDateTimeFromUtcToDay(to.Value).AddDays(1);
                websiteUsages = websiteUsages.Where(a => a.StartOfUnit < dayTo);
            }

            var users = _userService.GetUsers();

            var query = websiteUsages
                .GroupBy(u => u.UserId)
                .Select(x => new
                {
                    x.Key,
                    Duration = x.Sum(w => w.Duration)
                })
                .Join(users, x => x.Key, y => y.Id, (x, y) => new UserUnifiedApplicationUsage()
                {
                    User = y,
                    Duration = x.Duration
                });

            query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));

            return order.Order(query);
        }

        /// <summary>
        /// Category is always written: a CategoryId sets it and a null CategoryId clears it.
        /// Productivity is changed only when supplied.
        /// </summary>
        public void Update(ApplicationUpdate getModel)
        {
            if (getModel.CategoryId != null)
            {
                // set category
                _applicationRepository.UpdateCategory(getModel.Id, getModel.CategoryId.Value);
            }
            else
            {
                // set category to null
                _applicationRepository.SetCategoryToNull(getModel.Id);
            }

            // update productivity type
            if (getModel.ProductivityType.HasValue)
            {
                _applicationRepository.UpdateProductivityType(getModel.Id, getModel.ProductivityType.Value);
            }

            // update friendly name
            if (!string.IsNullOrEmpty(getModel.FriendlyName))
            {
                // The name is assigned on the loaded entity with no repository update call here. A
                // null or empty name leaves the current name untouched.
                var app = _applicationRepository.Get(getModel.Id);
                app.FriendlyName = getModel.FriendlyName;
            }
        }

        /// <summary>
        /// Assigns the hash on the entity returned by Get, without a repository update call.
        /// </summary>
        public void UpdateIconHash(int applicationId, string iconHash)
        {
            var application = Get(applicationId);
            application.IconHash = iconHash;
        }

        /// <summary>
        /// Applies one category and productivity change to each selected item whose type is
        /// Application; other item types are skipped. Unlike Update, a null CategoryId leaves
        /// categories unchanged.
        /// </summary>
        public void UpdateMany(PutUpdateApplicationsModel getModel)
        {
            foreach (var appId in getModel.Applications.Where(x => x.ApplicationType == ApplicationType.Application).Select(x => x.Id).ToList())
            {
                if (getModel.CategoryId != null)
                {
                    bool result;
                    // The string "false" clears the category. "true" parses too but changes
                    // nothing.
                    if (bool.TryParse(getModel.CategoryId, out result))
                    {
                        if (result == false)
                        {
                            _applicationRepository.SetCategoryToNull(appId);
                        }
                    }

                    // A string that parses as a Guid sets that category. A string that is neither
                    // a boolean nor a Guid has no effect.
                    Guid categoryId;
                    if (Guid.TryParse(getModel.CategoryId, out categoryId))
                    {
                        _applicationRepository.UpdateCategory(appId, categoryId);
                    }
                }

                // Productivity is applied per application, independent of the category outcome.
                if (getModel.ProductivityType.HasValue)
                {
                    _applicationRepository.UpdateProductivityType(appId, getModel.ProductivityType.Value);
                }
            }
        }
    }
}
