/*
 * Supplies the JSON settings the base event serializer uses. With these settings, objects
 * referenced more than once, including cyclic references, are written once and then referred to by
 * id.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Newtonsoft.Json;

namespace Tallarel.HelpDesk.App.Service.EventBus
{
    public class DomainEventSerializer : Tallarel.Core.App.Service.EventBus.DomainEventSerializer
    {
        protected override JsonSerializerSettings SerializerSettings()
        {

            return new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                PreserveReferencesHandling = PreserveReferencesHandling.All
            };
        }
    }
}
