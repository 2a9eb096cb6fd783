/*
 * Holds the parameters for a per-user applications query: a required user id and an optional
 * From/To range.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class ProductivityAppsPerUserQueryParams
    {
        /// <summary>
        /// The ApiExample marks the id as a Path example, while the two dates are given as Query
        /// examples.
        /// </summary>
        [FromHeader(Name = "id-user")]
        [ApiRequired(Required = "true")]
        [Required(AllowEmptyStrings = false)]
        [ApiExample(ExampleType.Path, "4")]
        [NotDefault]
        public int IdUser { get; set; }


        /// <summary>
        /// From and To are plain DateTime here, with no offset, and carry no required or
        /// paired-with attributes, so either may be left out.
        /// </summary>
        [FromHeader(Name = "from")]
        [ApiExample(ExampleType.Query, "2018-09-08T10:28:40.2104857+02:00")]
        public DateTime? From { get; set; }

        [FromHeader(Name = "to")]
        [ApiExample(ExampleType.Query, "2018-10-22T12:28:40.2104857+02:00")]
        public DateTime? To { get; set; }
    }
}
