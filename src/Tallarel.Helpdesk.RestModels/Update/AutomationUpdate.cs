/*
 * Update for one automation. Trigger, description, active flag, quantifier and subject are wrapped
 * in PropertyUpdater, while Actions and Conditions are plain lists of the New* base types. Id is
 * JsonIgnored and must be set in code.
 */
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class AutomationUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public List<BaseNewAction> Actions { get; set; }

        public PropertyUpdater<string> AutomationTrigger { get; set; }

        public List<BaseNewCondition> Conditions { get; set; }

        public PropertyUpdater<string> Description { get; set; }

        public PropertyUpdater<bool> IsActive { get; set; }

        public PropertyUpdater<string> Quantifier { get; set; }

        public PropertyUpdater<string> Subject { get; set; }
    }
}
