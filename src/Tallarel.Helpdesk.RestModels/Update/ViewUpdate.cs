/*
 * Update for a view: its condition list, name and show flag go through PropertyUpdater, and its
 * Guid Id is JsonIgnored.
 */
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class ViewUpdate
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public PropertyUpdater<List<NewBaseViewCondition>> Conditions { get; set; }

        public PropertyUpdater<string> Name { get; set; }

        public PropertyUpdater<bool> Show { get; set; }
    }
}
