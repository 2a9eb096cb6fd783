/*
 * Request to place a priority after another one; Id is ignored by JSON, so it is never read from
 * the body.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class PriorityPutAfter
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        [Required]
        public Guid PriorityId { get; set; }
    }
}
