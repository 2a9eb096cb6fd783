/*
 * Holds the required start time, a DateTimeOffset, for a time-of-unit productivity query.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class ProductivityTimeOfUnitQueryParams
    {
        /// <summary>
        /// Unlike the other models, this property carries no FromHeader name.
        /// </summary>
        [ApiRequired(Required = "true")]
        [Required(AllowEmptyStrings = false)]
        [ApiExample(ExampleType.Query, "2018-09-08T10:48:34.2373553+02:00")]
        [NotDefault]
        public DateTimeOffset? From { get; set; }
    }
}
