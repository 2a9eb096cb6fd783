/*
 * Update for one ticket that extends the shared assignee, category, comment, priority and status
 * fields. Requester, related device, subject, description, working time, custom fields and fixed
 * asset ids use PropertyUpdater. Images is a plain string sequence, and Id is JsonIgnored.
 */
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class TicketUpdate : BaseTicketUpdate
    {
        [JsonIgnore]
        public string Id { get; set; }

        public PropertyUpdater<int?> RelatedDeviceId { get; set; }

        public PropertyUpdater<int> RequesterId { get; set; }

        public PropertyUpdater<string> Subject { get; set; }

        public PropertyUpdater<string> Description { get; set; }

        public IEnumerable<string> Images { get; set; }


        public PropertyUpdater<double> WorkingTime { get; set; }
        /// <summary>
        /// Custom field data <see cref="NewTicket.CustomFields"/>
        /// </summary> 
        public PropertyUpdater<TicketCustomFieldModel[]> CustomFields { get; set; }

        public PropertyUpdater<int[]> FixedAssetIds { get; set; }
    }
}
