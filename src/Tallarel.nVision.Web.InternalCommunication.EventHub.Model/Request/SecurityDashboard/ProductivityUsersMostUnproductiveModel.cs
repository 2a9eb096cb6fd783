/*
 * Request for the most unproductive users between From and To, with an optional group id; Take
 * defaults to 10.
 */
using System;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard
{
    public class ProductivityUsersMostUnProductiveModel : IRequest
    {
        public DateTime From { get; set; }
        public int? GroupId { get; set; }
        public DateTime To { get; set; }
        public int Take { get; set; } = 10;
    }
}
