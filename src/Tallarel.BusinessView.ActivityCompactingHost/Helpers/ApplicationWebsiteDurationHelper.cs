/*
 * Sets an application's daily DurationWithoutWebsites to its Duration minus the durations of the
 * website activities recorded inside it. Both overloads select stored website activity with the
 * same application file name, product name and company, the same StartOfUnit and the same UserId,
 * and then sum the Duration values. The second overload also takes website activities held in
 * memory, whose stored copies may be out of date. It leaves their ids out of the stored query and
 * adds their in-memory durations instead, so each activity is counted once with its current value.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Helpers
{
    using System.Linq;

    using Tallarel.BusinessView.Applications;
    using Tallarel.BusinessView.DomainModel;
    using Tallarel.BusinessView.DomainModel.Applications;
    using Tallarel.BusinessView.Websites;

    public class ApplicationWebsiteDurationHelper : IApplicationWebsiteDurationHelper
    {
        private readonly IProcessingCache _processingCache;
        private readonly IUserDailyApplicationActivityContext _userDailyApplicationActivityContext;
        private readonly IUserDailyWebsiteActivityContext _userDailyWebsiteActivityContext;

        public ApplicationWebsiteDurationHelper(
            IUserDailyApplicationActivityContext userDailyApplicationActivityContext,
            IUserDailyWebsiteActivityContext userDailyWebsiteActivityContext,
            IProcessingCache processingCache)
        {
            this._userDailyWebsiteActivityContext = userDailyWebsiteActivityContext;
            this._userDailyApplicationActivityContext = userDailyApplicationActivityContext;
            this._processingCache = processingCache;
        }

        public void UpdateApplicationDuration(UserDailyApplicationActivity userDailyApplicationActivity)
        {
            // The sum is nullable, and the update below runs only when it is not null.
            int? countAll = this._userDailyWebsiteActivityContext.UserDailyWebsiteActivity
                                .Where(x => x.Application.OriginalFileName == userDailyApplicationActivity.Application.OriginalFileName)
                                .Where(x => x.Application.ProductName == userDailyApplicationActivity.Application.ProductName)
                                .Where(x => x.Application.Company == userDailyApplicationActivity.Application.Company)
                                .Where(x => x.StartOfUnit == userDailyApplicationActivity.StartOfUnit)
                                .Where(x => x.UserId == userDailyApplicationActivity.UserId)
                                .Sum(x => (int?)x.Duration);

            if (countAll != null)
            {
                // For example, a Duration of 600 with website activities of 200 and 150 gives 600
                // - 350 = 250.
                userDailyApplicationActivity.DurationWithoutWebsites =
                    userDailyApplicationActivity.Duration - countAll;
            }
        }

        public void UpdateApplicationDuration(UserDailyApplicationActivity userDailyApplicationActivity, System.Collections.Generic.IEnumerable<Tallarel.BusinessView.DomainModel.Websites.UserDailyWebsiteActivity> dailyWebsiteActivities)
        {
            int? modifiedSum = null;
            // These ids mark the stored rows whose values are replaced by the in-memory entries.
            int[] modifiedEntitiesIds = dailyWebsiteActivities.Select(x => x.Id).ToArray();
            
            var query = this._userDailyWebsiteActivityContext.UserDailyWebsiteActivity
                                .Where(x => x.Application.OriginalFileName == userDailyApplicationActivity.Application.OriginalFileName)
                                .Where(x => x.Application.ProductName == userDailyApplicationActivity.Application.ProductName)
                                .Where(x => x.Application.Company == userDailyApplicationActivity.Application.Company)
                                .Where(x => x.StartOfUnit == userDailyApplicationActivity.StartOfUnit)
                                .Where(x => x.UserId == userDailyApplicationActivity.UserId);
            // With no passed-in activities, modifiedSum stays null and nothing is excluded, so the
            // result matches the first overload.
            if (modifiedEntitiesIds.Any())
            {
                query = query.Where(x => !modifiedEntitiesIds.Contains(x.Id));
                // Every passed-in entry is summed whatever its id, including entries that have no
                // stored row yet.
                modifiedSum = dailyWebsiteActivities.Sum(x => x.Duration);
            }

            int? countAll = query.Sum(x => (int?)x.Duration);
            // A part that is null counts as 0. For example, with Duration 400, other stored
            // activity of 100 and passed-in entries of 50 and 30, the result is 400 - 180 = 220.
            if (countAll != null || modifiedSum != null)
            {
                userDailyApplicationActivity.DurationWithoutWebsites =
                    userDailyApplicationActivity.Duration
                    - (countAll.GetValueOrDefault() + modifiedSum.GetValueOrDefault());
            }
        }
    }
}
