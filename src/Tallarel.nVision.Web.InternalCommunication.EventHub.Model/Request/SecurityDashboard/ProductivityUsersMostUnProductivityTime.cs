/*
 * Request for users with the most unproductive time between From and To, optional group id; Limit
 * defaults to 10.
 */
using System;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard
{
    public class ProductivityUsersMostUnProductivityTime : IRequest
    {
        public DateTime From { get; set; }
        public int? GroupId { get; set; }
        public DateTime To { get; set; }
        public int Limit { get; set; } = 10;
    }
}
