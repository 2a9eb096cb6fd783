/*
 * Holds the range for a week timeline query, where only From is marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class ProductivityWeekTimeLineQueryParams
    {
        [Required(AllowEmptyStrings = false)]
        [ApiRequired(Required = "true")]
        [ApiExample(ExampleType.Query, "2018-09-08T10:48:34.2373553+02:00")]
        [NotDefault]
        public DateTime? From { get; set; }

        /// <summary>
        /// To has no attributes and may stay null, and neither property here sets a FromHeader
        /// name.
        /// </summary>
        public DateTime? To { get; set; }
    }
}
