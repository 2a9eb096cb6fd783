/*
 * Declares the operation that builds productivity alerts for chosen users over a date range,
 * returning them keyed by user id. The low-productivity and high-unproductive-time alerts are each
 * switched on and given a threshold separately.
 */
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.BusinessView.ProductivityAlerts
{
    public interface IUserProductivityAlertsService
    {
        Task<Dictionary<int, UserProductivityAlert>> GenerateUserProductivityAlerts(DateTime from, DateTime to, int[] userIds, bool productivityAlertEnabled, int productivityAlertThreshold, bool unProductiveAlertEnabled, int unProductiveAlertThreshold);

    }
}
