using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity
{
    public partial class UserProductivityService
    {
        /// <summary>
        /// The user's application and website time in the range, summed per category (one entry with
        /// a null category for the uncategorized), largest first, each with its share of the total.
        /// </summary>
        public async Task<IEnumerable<CategoryUsageRatio>> GetCategoriesUsageForUser(int userId, DateTimeOffset from, DateTimeOffset to)
        {
            // An empty filter list means all usage in the range is counted.
            var sourceData = (await GetUserApplicationUsage(userId, from, to, new List<IFilter<UnifiedApplicationUsage>>())).ToList();

            // Uncategorized entries share the null key. The name comes from the first entry of
            // each group, so entries with the same category Id are taken to carry the same name.
            var usageByCategory = sourceData
                .GroupBy(a => a.Application.Category?.Id)
                .Select(a => new CategoryUsage
                {
                    Category = a.Key != null
                        ? new SimpleCategory { Id = a.Key.Value, Name = a.First().Application.Category.Name }
                        : null,
                    Duration = a.Sum(x => x.Duration)
                })
                .OrderByDescending(a => a.Duration)
                .ToList();

            // With no usage the result is empty. If every duration is 0, each ratio is 0/0.0,
            // which gives NaN. Example: 3600 out of 14400 gives 0.25.
            var total = usageByCategory.Sum(x => x.Duration);
            return usageByCategory.Select(c => new CategoryUsageRatio
            {
                CategoryUsage = c,
                Ratio = c.Duration / (double)total
            }).ToList();
        }

        /// <summary>
        /// The user's productivity in the one time window that starts at the given instant, with the
        /// applications and websites used in it. Application time excludes the time of the websites
        /// visited in it; time under an activity exception counts as productive.
        /// </summary>
        public UserProductivityDetailsInTimeUnit GetTimeOfUnitProductivityDetails(int userId, DateTimeOffset from)
        {
            // The instant is used as given, not aligned to a unit boundary. Units match when
            // StartOfUnit falls in [from, from + window), with the end excluded.
            var window = _timeWindowsConfig.BVTimeWindows_Default;
            var unitFrom = from.UtcDateTime;
            var unitTo = unitFrom.Add(window);

            var websiteUnits = _userWebsiteActivityUnitRepository.GetAll()
                .Include(w => w.Website.Category)
                .Where(w => w.UserId == userId && w.StartOfUnit >= unitFrom && w.StartOfUnit < unitTo)
                .ToList();
            var applicationUnits = _userApplicationActivityUnitRepository.GetAll()
                .Include(a => a.Application.Category)
                .Where(a => a.UserId == userId && a.StartOfUnit >= unitFrom && a.StartOfUnit < unitTo)
                .ToList();
            // The cast to int? makes an empty set sum to null instead of throwing, and null
            // becomes 0.
            var privateTime = _privateActivityUnitsRepository.GetAll()
                .Where(p => p.UserId == userId && p.StartOfUnit >= unitFrom && p.StartOfUnit < unitTo)
                .Sum(p => (int?)p.Duration) ?? 0;

            // Application time is reduced by its websites' time and clamped at 0. Example: 900
            // with 300 on websites gives 600. Entries left at 0 are dropped from the details.
            var usages = websiteUnits
                .GroupBy(w => w.Website)
                .Select(g => new UnifiedApplicationUsage
                {
                    Application = new UnifiedApplication
                    {
                        Id = g.Key.Id,
                        FriendlyName = g.Key.FriendlyName,
                        Productivity = g.Key.Productivity,
                        ApplicationType = UnifiedApplicationType.Website,
                        Category = g.Key.Category == null ? null : new SimpleCategory { Id = g.Key.Category.Id, Name = g.Key.Category.Name },
                        FirstDetectionDate = g.Key.FirstActivityDetectionDate,
                        OriginalName = g.Key.Host,
                        HasIcon = g.Key.IconHash != null
                    },
                    Duration = g.Sum(w => w.Duration)
                })
                .Concat(applicationUnits
                    .GroupBy(a => a.Application)
                    .Select(g => new UnifiedApplicationUsage
                    {
                        Application = new UnifiedApplication
                        {
                            Id = g.Key.Id,
                            FriendlyName = g.Key.FriendlyName,
                            Productivity = g.Key.Productivity,
                            ApplicationType = UnifiedApplicationType.Application,
                            Category = g.Key.Category == null ? null : new SimpleCategory { Id = g.Key.Category.Id, Name = g.Key.Category.Name },
                            FirstDetectionDate = g.Key.FirstActivityDetectionDate,
                            OriginalName = g.Key.OriginalFileName,
                            HasIcon = g.Key.IconHash != null
                        },
                        Duration = Math.Max(0, g.Sum(a => a.Duration) - websiteUnits.Where(w => w.Application_Id == g.Key.Id).Sum(w => w.Duration))
                    }))
                .Where(u => u.Duration > 0)
                .ToList();

            foreach (var usage in usages)
            {
                // One exception lookup per usage entry. Any matching exception makes the entry
                // count as productive.
                usage.IsException = _activityExceptionsService.GetAllExceptionsForUserAndApplication(userId, usage.Application).Any();
            }

            var productiveTime = usages.Where(u => u.IsException || u.Application.Productivity == ProductivityLevel.Productive).Sum(u => u.Duration);
            var activityTime = usages.Sum(u => u.Duration);

            // Here TotalWorkTime equals ActivityTime, and AwayTime is the whole window minus
            // activity. Private time is not subtracted from it. Example: window 3600 and activity
            // 2700 give 900.
            return new UserProductivityDetailsInTimeUnit
            {
                UserId = userId,
                StartOfUnit = unitFrom,
                ProductiveTime = productiveTime,
                NeutralTime = usages.Where(u => !u.IsException && u.Application.Productivity == ProductivityLevel.Neutral).Sum(u => u.Duration),
                UnproductiveTime = usages.Where(u => !u.IsException && u.Application.Productivity == ProductivityLevel.UnProductive).Sum(u => u.Duration),
                ActivityTime = activityTime,
                TotalWorkTime = activityTime,
                AwayTime = (int)window.TotalSeconds - activityTime,
                PrivateTime = privateTime,
                ProductivityIndex = _timeProductivityCalculationStrategy.CalculateProductivityIndex(productiveTime, activityTime),
                ApplicationActivityDetails = usages
            };
        }
    }
}
