/*
 * Holds a required From and To window, both DateTimeOffset values, for a productivity summary
 * query.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class ProductivitySummaryQueryParams
    {

        /// <summary>
        /// Because the property is nullable, a missing value is null and fails Required.
        /// AllowEmptyStrings applies only to strings, so it has no effect on this date.
        /// </summary>
        [FromHeader(Name = "from")]
        [Required(AllowEmptyStrings = false)]
        [ApiRequired("true")]
        [ApiExample(ExampleType.Query, "2018-09-24T00:00:00.0000000+02:00")]
        [NotDefault]
        public DateTimeOffset? From { get; set; }

        /// <summary>
        /// Unlike the RequireWith pairs in the other models, each end here is marked required on
        /// its own.
        /// </summary>
        [FromHeader(Name = "to")]
        [Required(AllowEmptyStrings = false)]
        [ApiRequired("true")]
        [ApiExample(ExampleType.Query, "2018-09-24T17:30:00.0000000+02:00")]
        [NotDefault]
        public DateTimeOffset? To { get; set; }
    }
}
