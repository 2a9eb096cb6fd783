/*
 * Specification for ServiceLevelAgreement queries that yields a StatusFilter only when Status is
 * set. With Status null, it yields no filters at all.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    public class ServiceLevelAgreementSpecification : ISpecification<ServiceLevelAgreement>
    {
        public Status? Status { get; set; }

        public IEnumerable<IFilter<ServiceLevelAgreement>> AsEnumerableFilters()
        {
            if (Status != null)
            {
                yield return new StatusFilter(Status.Value);
            }
        }
    }
}
