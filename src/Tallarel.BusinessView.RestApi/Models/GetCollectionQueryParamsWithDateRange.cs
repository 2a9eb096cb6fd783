/*
 * Extends the generic collection query parameters with an optional time window made of From and
 * To. Both are DateTimeOffset values, so the caller's UTC offset is kept with each point.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class GetCollectionQueryParamsWithDateRange<F, O> : GetCollectionQueryParams<F,O>
    {
        /// <summary>
        /// From and To carry the same error message, which says a time filter needs both ends, and
        /// each property names the other in RequireWith.
        /// </summary>
        [FromHeader(Name = "from")]
        [ApiExample(ExampleType.Query,  "2018-09-08T10:28:40.2104857+02:00")]
        [NotDefault(errMsg: "If you want to filter by time you should specify both 'from' and 'to' parameters")]
        [RequireWith("To")]
        public DateTimeOffset? From { get; set; }

        [FromHeader(Name = "to")]
        [ApiExample(ExampleType.Query, "2018-10-22T12:28:40.2104857+02:00")]
        [NotDefault(errMsg: "If you want to filter by time you should specify both 'from' and 'to' parameters")]
        [RequireWith("From")]
        public DateTimeOffset? To { get; set; }
    }
}
