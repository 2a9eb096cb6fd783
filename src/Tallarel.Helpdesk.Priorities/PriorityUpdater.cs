/*
 * Carries a rename request. Id is left out of JSON and set by the caller, and Json.NET throws
 * during deserialization if Name is absent.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Priorities
{
    public class PriorityUpdater : IEntityUpdater<Guid, Priority>
    {
        [JsonIgnore] public Guid Id { get; set; }
        [JsonRequired] public string Name { get; set; }
    }
}
