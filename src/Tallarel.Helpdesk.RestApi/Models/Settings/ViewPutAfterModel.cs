/*
 * Request to place one view after another; ViewId is ignored by JSON, and OtherViewId is required.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Models.Settings
{
    public class ViewPutAfterModel
    {
        [JsonIgnore]
        public Guid ViewId { get; set; }

        [Required]
        public Guid OtherViewId { get; set; }
    }
}
