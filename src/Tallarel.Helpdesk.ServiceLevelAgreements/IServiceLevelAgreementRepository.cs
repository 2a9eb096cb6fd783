/*
 * Repository for service level agreements keyed by Guid, combining the add, read, read-all, update
 * and filter contracts from the shared domain core.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface IServiceLevelAgreementRepository : IAddingRepository<Guid, ServiceLevelAgreement>,
                                                        IReadingRepository<Guid, ServiceLevelAgreement>,
                                                        IReadingAllRepository<Guid, ServiceLevelAgreement>,
                                                        IUpdatingRepository<Guid, ServiceLevelAgreement, ServiceLevelAgreementUpdater>,
                                                        IFilteringRepository<ServiceLevelAgreement>
    {
        /// <summary>
        /// Update driven by the updater object alone, with no separate key argument.
        /// </summary>
        void Update(ServiceLevelAgreementUpdater updater);
    }
}
