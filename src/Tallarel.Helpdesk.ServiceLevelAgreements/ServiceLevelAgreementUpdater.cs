/*
 * Carries a service level agreement's Id together with per-property updaters, each holding a new
 * value and a NeedsUpdate flag that the repository's Update checks before applying it.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class ServiceLevelAgreementUpdater : IEntityUpdater<Guid, ServiceLevelAgreement>
    {
        public PropertyUpdater<string> Description { get; set; }
        public Guid Id { get; set; }
        public PropertyUpdater<string> Name { get; set; }
        public PropertyUpdater<string> SubscriberEmail { get; set; }
    }
}
