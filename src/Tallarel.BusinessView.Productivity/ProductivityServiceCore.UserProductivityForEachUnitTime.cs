/*
 * Computes per-user productivity figures for a date range from unified application activities. It
 * loads the activities, groups them by user together with a start-of-unit key, and sums the time
 * spent in productive, neutral and unproductive activities. From each group it then derives the
 * work span, the away time and a productivity index.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Common;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Queries;
using Tallarel.BusinessView.Productivity.Helper;
using Tallarel.Core.Data.Entity;
using Tallarel.Core.Domain.Data;
using Tallarel.Core.App.Helper.Utils;

namespace Tallarel.BusinessView.Productivity 
{
	/// <summary>
	/// Service for calculate productivity of applications and websites
	/// </summary>
	public partial class ProductivityServiceCore : IProductivityServiceCore 
	{
		public async Task<List<UserProductivityInTimeUnit>> GetUserProductivityForEachUnitTime(IList<int> userIds, DateTime from, DateTime to)
		{
			// The activities fetched here for these users and this range are the only input, and
			// the TimeUnit below supplies the StartOfUnit stored on each result.
			List<UnifiedApplicationActivity> unifiedApplicationActivities = await GetUnifiedActivitiesAsync(userIds, from, to);

			//get data for timeline
			TimeUnit unitTime = TimeUnitHelper.GetTimeUnit(from, to);

			// Exception activities always count as productive, whatever their level: an
			// Unproductive exception of 60 adds 60 to ProductiveTime and nothing to
			// UnproductiveTime. TotalWorkTime spans the earliest FirstActivity to the latest
			// LastActivity, and AwayTime is that span minus ActivityTime. ProductivityIndex
			// divides as doubles, so 60 of 200 gives 0.3, and a zero ActivityTime gives NaN or
			// infinity instead of throwing.
			return unifiedApplicationActivities.GroupBy(y => new { y.UserId, unitTime.StartOfUnit })
												.Select(x => new
												{
													x.Key.StartOfUnit,
													x.Key.UserId,
													ProductiveTime = x.Sum(s => s.Productivity == ProductivityLevel.Productive || s.IsException ? s.Sum : 0),
													NeutralTime = x.Sum(s => s.Productivity == ProductivityLevel.Neutral && !s.IsException ? s.Sum : 0),
													UnproductiveTime = x.Sum(s => s.Productivity == ProductivityLevel.Unproductive && !s.IsException ? s.Sum : 0),
													TotalWorkTime = x.Max(r => (DateTime?)r.LastActivity).SubtractAndTotalSeconds(x.Min(r => (DateTime?)r.FirstActivity)),
													ActivityTime = x.Sum(s => s.Sum),
												})
												.ToList()
												.Select(a => new UserProductivityInTimeUnit 
                                                {
													UserId = a.UserId,
													StartOfUnit = a.StartOfUnit, 
												
													ProductiveTime = a.ProductiveTime,
													NeutralTime = a.NeutralTime,
													UnproductiveTime = a.UnproductiveTime,
													TotalWorkTime = a.TotalWorkTime,
													ActivityTime = a.ActivityTime,
                                                    AwayTime = a.TotalWorkTime - a.ActivityTime,
                                                    ProductivityIndex = (double)a.ProductiveTime / (double)a.ActivityTime
												})
												.ToList();
		}
	}
}
