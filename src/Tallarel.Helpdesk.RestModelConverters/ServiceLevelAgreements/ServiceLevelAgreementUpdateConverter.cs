/*
 * Builds a ServiceLevelAgreementUpdater from a partial update, copying only the fields marked
 * NeedsUpdate after checking them against configured limits. The Id is always copied. Name and
 * Description stay unset on the updater when the request does not flag them for change.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class ServiceLevelAgreementUpdateConverter :
        IRestModelConverter<ServiceLevelAgreementUpdate, ServiceLevelAgreementUpdater>
    {
        private readonly IServiceLevelAgreementConfig _config;

        public ServiceLevelAgreementUpdateConverter(IServiceLevelAgreementConfig config)
        {
            _config = config;
        }

        public ServiceLevelAgreementUpdater Convert(ServiceLevelAgreementUpdate serviceLevelAgreementUpdate)
        {
            var metricUpdater = new ServiceLevelAgreementUpdater
            {
                Id = serviceLevelAgreementUpdate.Id
            };

            if (serviceLevelAgreementUpdate.Name.NeedsUpdate)
            {
                // The whitespace check on the next line also rejects empty values, so a name of ""
                // fails here and a name such as "   " fails on the next line.
                Require.IsFalse(string.IsNullOrEmpty(serviceLevelAgreementUpdate.Name), () => new ArgumentException<NewMetric>("MetricId name is required"));
                Require.IsFalse(string.IsNullOrWhiteSpace(serviceLevelAgreementUpdate.Name), () => new ArgumentException<NewMetric>("MetricId name is required"));
                // The length limit is inclusive: a name exactly MaxMetricNameLength characters
                // long is accepted.
                Require.IsTrue(serviceLevelAgreementUpdate.Name.NewValue.Length <= _config.MaxMetricNameLength, () => new ArgumentException<NewMetric>("MetricId name is too long"));
                metricUpdater.Name = serviceLevelAgreementUpdate.Name;
            }

            if (serviceLevelAgreementUpdate.Description.NeedsUpdate)
            {
                // A null or empty description is allowed and is still copied through; only a
                // non-empty value is checked against MaxMetricDescriptionLength.
                if (!string.IsNullOrEmpty(serviceLevelAgreementUpdate.Description.NewValue))
                {
                    Require.IsTrue(serviceLevelAgreementUpdate.Description.NewValue.Length <= _config.MaxMetricDescriptionLength, () => new ArgumentException<NewMetric>("MetricId description is too long"));
                }

                metricUpdater.Description = serviceLevelAgreementUpdate.Description;
            }

            return metricUpdater;
        }
    }
}
