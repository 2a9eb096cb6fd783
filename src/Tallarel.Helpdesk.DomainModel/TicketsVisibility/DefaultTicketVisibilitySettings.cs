/*
 * A concrete form of TicketVisibilitySettings that adds no members of its own.
 */
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public class DefaultTicketVisibilitySettings : TicketVisibilitySettings
    {
        public DefaultTicketVisibilitySettings()
        {

        }

    }
}
