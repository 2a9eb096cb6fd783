/*
 * Builds productivity alerts for a date range. It fetches each requested user's productivity
 * totals, keeps the users who break an enabled threshold, and turns each one into a new alert
 * entity. Each alert is staged through the alert repository and also returned keyed by user id.
 * Nothing here saves the repository's changes, so the caller has to commit them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Productivity;

namespace Tallarel.BusinessView.ProductivityAlerts
{
    public class UserProductivityAlertsService : IUserProductivityAlertsService
    {
        private readonly IUserProductivityAlertsRepository _productivityAlertsRepository;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IProductivityServiceCore _productivityServiceCore;

        public UserProductivityAlertsService(
            IProductivityServiceCore productivityServiceCore,
            IUserProductivityAlertsRepository productivityAlertsRepository,
            ILocalUserRepository localUserRepository
            )
        {
            _productivityServiceCore = productivityServiceCore;
            _productivityAlertsRepository = productivityAlertsRepository;
            _localUserRepository = localUserRepository;
        }

        /// <summary>
        /// Returns an empty dictionary when no user breaks an enabled threshold, including when
        /// both alerts are disabled.
        /// </summary>
        public async Task<Dictionary<int, UserProductivityAlert>> GenerateUserProductivityAlerts(DateTime @from, DateTime to, int[] userIds, bool productivityAlertEnabled, int productivityAlertThreshold, bool unProductiveAlertEnabled, 
            int unProductiveAlertThreshold)         
        {
            var userAlertsDictionary = new Dictionary<int, UserProductivityAlert>();

            // The index is compared as a percentage: an index of 0.5 gives 50, which is below a
            // threshold of 70 and so raises an alert. Unproductive time is divided by 60 before
            // comparing, so a time of 7200 gives 120, which exceeds a threshold of 90. A user is
            // kept if either enabled test holds.
            var userProductivitiesToAlert = (await _productivityServiceCore.GetUsersProductivityDataInDateRange(null, userIds, @from, to))
                .Where(p => (productivityAlertEnabled && p.ProductivityIndex*100 < productivityAlertThreshold) ||
                            (unProductiveAlertEnabled && p.UnProductiveTime/60 > unProductiveAlertThreshold)).ToList();

            // Each user id may appear only once in the filtered data; a repeated id makes
            // ToDictionary throw.
            var userProductivitiesToAlertDictionary = userProductivitiesToAlert.ToDictionary(p => p.User.Id, p => p);

            if (userProductivitiesToAlertDictionary.Any())
            {
                foreach (var keyValuePair in userProductivitiesToAlertDictionary)
                {
                    // Copies the time totals and index into a new entity with a fresh id and a UTC
                    // creation time. The required threshold is stored only when the productivity
                    // alert is enabled and is null otherwise, while the unproductive threshold is
                    // stored either way. The User is loaded by id through GetWithDeleted rather
                    // than reused from the productivity data.
                    var userProductivityAlert = new UserProductivityAlert
                    {
                        Id = Guid.NewGuid(),
                        ActivityTime = keyValuePair.Value.ActivityTime,
                        AwayTime = keyValuePair.Value.AwayTime,
                        ProductiveTime = keyValuePair.Value.ProductiveTime,
                        NeutralTime = keyValuePair.Value.NeutralTime,
                        TotalWorkTime = keyValuePair.Value.TotalWorkTime,
                        UnProductiveTime = keyValuePair.Value.UnProductiveTime,
                        ProductivityIndex = keyValuePair.Value.ProductivityIndex,
                        RequiredProductivityAlertThreshold = productivityAlertEnabled ? productivityAlertThreshold : (int?) null,
                        AllowedUnProductiveAlertThreshold = unProductiveAlertThreshold,
                        CreationDateTime = DateTime.UtcNow,
                        User = _localUserRepository.GetWithDeleted(keyValuePair.Value.User.Id)
                    };

                    // This only stages the alert in the repository's context; saving happens
                    // outside this method.
                    _productivityAlertsRepository.Add(userProductivityAlert);

                    // The keys match the filtered data's user ids, so each user gets at most one
                    // alert.
                    userAlertsDictionary.Add(keyValuePair.Key, userProductivityAlert);
                }
            }

            return userAlertsDictionary;
        }
    }
}
