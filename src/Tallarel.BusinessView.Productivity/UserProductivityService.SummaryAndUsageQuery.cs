/*
 * Builds one user's productivity data for a date range from the shared productivity core: a
 * summary record, and a merged list of website and application usage that is filtered and sorted.
 * Both queries pass the user as a one-item id list with a "u"-prefixed key, and the range bounds
 * are converted to UTC first.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Tallarel.Core.App;

namespace Tallarel.BusinessView.Productivity
{
	public partial class UserProductivityService : IUserProductivityService
	{
		public async Task<ProductivitySummary> GetUserProductivitySummary(int userId, DateTimeOffset from, DateTimeOffset to)
		{
			// Converting to UTC keeps the same instant, so 10:00+02:00 is sent as 08:00 UTC.
			var fromServerDate = from.UtcDateTime;
			var toServerDate = to.UtcDateTime;

			var summary = (await _productivityServiceCore.GetUsersProductivityDataInDateRange(
					 $"u{userId}",
					 new List<int> { userId },
					 fromServerDate,
					 toServerDate
			))
			.FirstOrDefault();

			// When the core returns no rows, callers get an empty summary instead of null.
			return summary ?? new ProductivitySummary();
		}

		private async Task<IOrderedQueryable<UnifiedApplicationUsage>> GetUserApplicationUsage(int userId, DateTimeOffset from, DateTimeOffset to, IEnumerable<IFilter<UnifiedApplicationUsage>> filters)
		{
			var userIds = new List<int> { userId };

			var websiteActivityData = await _productivityServiceCore.GetWebsitesActivitySummary($"u{userId}", userIds, from.UtcDateTime, to.UtcDateTime);
			var appActivityData = await _productivityServiceCore.GetApplicationsActivitySummary($"u{userId}", userIds, from.UtcDateTime, to.UtcDateTime);

			// Website and application rows are copied into one shape, so the filters below apply
			// to both kinds alike.
			var usageData = websiteActivityData.Concat(appActivityData)
				.Select(a => new UnifiedApplicationUsage
				{
					Application = a.Application,
					IsException = a.IsException,
                    Duration = a.Duration
             }).AsQueryable();

			if (filters != null)
				usageData = filters.Aggregate(usageData, (current, filter) => current.Where(filter.Filter));

			return usageData.OrderByDescending(application => application.Duration);
		}
	}
}
