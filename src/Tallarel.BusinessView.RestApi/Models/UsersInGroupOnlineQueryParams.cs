/*
 * Holds a From and To window, as DateTime values without an offset, for a query about group users
 * who are online.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.NSwag.Annotations;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Models
{
    public class UsersInGroupOnlineQueryParams
    {
        /// <summary>
        /// Both ends are marked ApiRequired and NotDefault, and each names the other in
        /// RequireWith, but neither carries the Required data annotation.
        /// </summary>
        [FromHeader(Name = "from")]
        [ApiRequired(Required = "true")]
        [ApiExample(ExampleType.Query, "2018-09-08T10:28:40.2104857+02:00")]
        [NotDefault]
        [RequireWith("To")]
        public DateTime? From { get; set; }

        [FromHeader(Name = "to")]
        [ApiRequired(Required = "true")]
        [ApiExample(ExampleType.Query, "2018-10-22T12:28:40.2104857+02:00")]

        [NotDefault]
        [RequireWith("From")]
        public DateTime? To { get; set; }

    }
}
