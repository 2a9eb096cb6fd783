/*
 * Maps ServiceLevelAgreement with Id as its key and a one-to-many Metrics collection; from this
 * side, each Metric's ServiceLevelAgreement is declared optional.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;

namespace Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements
{
    public class ServiceLevelAgreementConfiguration : EntityTypeConfiguration<ServiceLevelAgreement>
    {
        public ServiceLevelAgreementConfiguration()
        {
            HasKey(sla => sla.Id);
            HasMany(sla => sla.Metrics).WithOptional(m => m.ServiceLevelAgreement);
        }
    }
}
