/*
 * Guid-keyed entity recording a user's productivity figures: index, total work, activity,
 * productive, unproductive, neutral and away time. It also holds the optional thresholds for
 * required productivity and for allowed unproductive time.
 */
namespace Tallarel.BusinessView.DomainModel.ProductivityAlerts
{
    using System;
    using DomainModel.Users;
    using nVision.Web.DomainCore;

    public class UserProductivityAlert : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public virtual User User { get; set; }
        public DateTime From { get; }
        public DateTime To { get; }
        public int? RequiredProductivityAlertThreshold { get; set; }
        public int? AllowedUnProductiveAlertThreshold { get; set; }
        public double ProductivityIndex { get; set; }
        public int TotalWorkTime { get; set; }
        public int ActivityTime { get; set; }
        public int ProductiveTime { get; set; }
        public int UnProductiveTime { get; set; }
        public int NeutralTime { get; set; }
        public int AwayTime { get; set; }
        public DateTime CreationDateTime { get; set; }

        /// <summary>
        /// Sets CreationDateTime to the moment of construction in UTC. Because the property has a
        /// setter, this value can be replaced afterwards.
        /// </summary>
        public UserProductivityAlert()
        {
            CreationDateTime = DateTime.UtcNow;
        }
    }
}
