/*
 * Partial update for an absence: color, date range, ticket access flag and replacement user, each
 * wrapped in PropertyUpdater. The Id is JsonIgnored, so code must supply it.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class AbsenceUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public PropertyUpdater<string> Color { get; set; }

        public PropertyUpdater<DateTime> EndDate { get; set; }

        public PropertyUpdater<bool> ExtendedAccessToTickets { get; set; }

        public PropertyUpdater<int> ReplacementUserId { get; set; }

        public PropertyUpdater<DateTime> StartDate { get; set; }
    }
}
