/*
 * Update for one ticket assignment: its conditions list, active flag, quantifier and user id, each
 * wrapped in PropertyUpdater. Id is JsonIgnored and must be set in code.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class AssignmentUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public PropertyUpdater<List<BaseTicketAssignmentCondition>> Conditions { get; set; }

        public PropertyUpdater<bool> IsActive { get; set; }

        public PropertyUpdater<QuantifierTicketAssignment> Quantifier { get; set; }

        public PropertyUpdater<int> UserId { get; set; }
    }
}
