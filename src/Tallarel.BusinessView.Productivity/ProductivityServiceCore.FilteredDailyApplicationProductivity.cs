/*
 * Computes per-user website activity totals for a period from the database. The filtered method
 * turns the user filter into user ids and, only when websites are enabled, sums durations per user
 * and website. It builds unified activity records from these sums and then sets an exception flag
 * on each record through the productivity calculator. The fast method takes user ids directly and
 * skips both the enabled check and the exception lookup, returning one productivity row per user
 * and website.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Activities;
using Tallarel.BusinessView.DomainModel.Activities.Filters;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Categories.Filters;
using Tallarel.BusinessView.DomainModel.Collections;
using Tallarel.BusinessView.DomainModel.Collections.Filters;
using Tallarel.BusinessView.DomainModel.Dates;
using Tallarel.BusinessView.DomainModel.Dates.Filters;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Productivity.Helper;
using Entities = Tallarel.BusinessView.DomainModel.Activities;

namespace Tallarel.BusinessView.Productivity
{
	public partial class ProductivityServiceCore : IProductivityServiceCore
	{
		public async Task<List<UnifiedApplicationActivity>> GetUsersDailyApplicationProductivity(UnifiedApplicationsAndCollectionsFilter applicationsFilter, UsersFilter userFilter, TimeRange period, bool getUsersFromReports)
		{
			// User ids are resolved against the same period that supplies the date bounds below.
			IList<int> userIds = Db.GetUserIdsFromUserFilter(userFilter, period);
			var result = new List<UnifiedApplicationActivity>();
			var (from, to) = period.ToDates();

			// With websites disabled, the method returns an empty list.
			if (_isWebsitesEnabled)
			{
				Func<Task<List<UnifiedApplicationActivity>>> getWebsites = async () =>
				{
					// Grouping by user and website adds up durations across every day in the
					// range, so each user and website pair gives a single record. A website
					// without a category gets a null Category.
					var websites = await GetUsersDailyWebsiteActivity(userIds, from: from, to: to)
						.GroupBy(w => new { w.UserId, w.Website })
						.Select(w => new { w.Key, Duration = w.Sum(x => x.Duration) })
						.Select(a =>
							new UnifiedApplicationActivity()
							{
								Application = new UnifiedApplication()
								{
									Id = a.Key.Website.Id, 
									FriendlyName = a.Key.Website.FriendlyName,
									Productivity = a.Key.Website.Productivity,
									ApplicationType = UnifiedApplicationType.Website,
									Category = a.Key.Website.Category != null ? new SimpleCategory { Id = a.Key.Website.Category.Id, Name = a.Key.Website.Category.Name } : null,
									FirstDetectionDate = a.Key.Website.FirstActivityDetectionDate.Value,
									OriginalName = a.Key.Website.Host,
									HasIcon = a.Key.Website.IconHash != null
								},
								Duration = a.Duration,
								UserId = a.Key.UserId,
								IsException = false
							}).ToListAsync();

					// Nacitanie web exception
					var productivityCalc = ProductivityCalc();
					// The exception checks run one after another, in user id order, and overwrite
					// the false value set in the projection.
					foreach (var activityDuration in websites.OrderBy(aa => aa.UserId))
					{
						activityDuration.IsException = await productivityCalc.IsWebException(activityDuration.UserId, activityDuration.Application.Id);
					}
					return websites;
				};
				result.AddRange(await getWebsites());
			}
			return result;
		}

		public async Task<List<UserProductivityInTimeUnit>> GetUsersDailyApplicationProductivityFast(IList<int> userIds, DateTime dayFrom, DateTime dayTo)
		{
			// Sum is the total for a user and website over the whole range. Date comes from the
			// website's first detection date, not from the day of the activity, and TimeUnit is
			// always day.
			var result = await Db
				.GetUsersDailyWebsiteActivity(userIds, from: dayFrom, to: dayTo)
				.GroupBy(w => new { w.UserId, w.Website })
				.Select(g => new { g.Key, Duration = g.Sum(x => x.Duration), Date = g.Key.Website.FirstActivityDetectionDate.Value, Productivity = g.Key.Website.Productivity })
				.Select(a => new UserProductivityInTimeUnit 
				{
					Sum = a.Duration,
					Date = a.Date,
					Productivity = a.Productivity,
					TimeUnit = TimeUnit.day,
					UserId = a.Key.UserId
				}).ToListAsync();

			return result;
		}
	}
}
