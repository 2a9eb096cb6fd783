/*
 * Request to duplicate visibility settings for the required UserIds. SourceId is JsonIgnored, so
 * code must assign it after deserialization.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class TicketVisibilitySettingsDuplicateModel
    {
        [JsonIgnore]
        public Guid SourceId { get; set; }

        [Required]
        public int[] UserIds { get; set; }
    }
}
