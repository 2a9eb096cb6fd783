/*
 * A named SLA with an optional description; its constructor starts it with a list holding one
 * metric and links that metric back to the agreement.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements
{
    public class ServiceLevelAgreement : IEntity<Guid>
    {
        public ServiceLevelAgreement(string name, Metric metric, string description = null)
        {
            Id = Guid.NewGuid();
            Name = name;
            Description = description;
            Metrics = new List<Metric>{metric};
            // Sets the back reference so both sides point at each other; a null metric fails here
            // with a NullReferenceException.
            metric.ServiceLevelAgreement = this;
        }
        public ServiceLevelAgreement() {}
        public string Description { get; set; }
        public Guid Id { get; set; }
        public virtual ICollection<Metric> Metrics { get; set; }
        public string Name { get; set; }
    }
}
