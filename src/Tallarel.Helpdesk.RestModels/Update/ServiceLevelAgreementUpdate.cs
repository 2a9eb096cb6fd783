/*
 * Update for a service level agreement's name and description; its Guid Id is JsonIgnored.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class ServiceLevelAgreementUpdate
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public PropertyUpdater<string> Description { get; set; }

        public PropertyUpdater<string> Name { get; set; }
    }
}
