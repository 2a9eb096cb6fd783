/*
 * Holds the one start point, a DateTimeOffset that keeps its offset, for a day timeline query.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class ProductivityDayTimeLineQueryParams
    {
        /// <summary>
        /// The property is nullable, so a missing value stays null and fails the Required check
        /// instead of becoming a default date.
        /// </summary>
        [FromHeader(Name = "from")]
        [ApiRequired("true")]
        [Required]
        [ApiExample(ExampleType.Query, "2018-07-31T15:17:00.000000+02:00")]
        [NotDefault]
        public DateTimeOffset? From
        {
            get; set;
        }
    }
}
