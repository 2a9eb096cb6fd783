/*
 * Partial change to a label: Id picks the label and is ignored by Newtonsoft.Json, and Name
 * applies only when NeedsUpdate is set.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Categories
{
    public class LabelUpdater : IEntityUpdater<Guid, Label>
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public PropertyUpdater<string> Name { get; set; }
    }
}
