/*
 * Links TicketId to TargetTicketId with a note and a link type.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewTicketLink
    {
        /// <summary>
        /// Newtonsoft skips this property in both directions, so it must be assigned in code.
        /// </summary>
        [JsonIgnore]
        public string TicketId { get; set; }
        public string Note { get; set; }
        public string TargetTicketId { get; set; }
        public TicketLinkType TicketLinkType { get; set; }
    }
}
