/*
 * Validates the name and description of a new service level agreement against configured limits.
 * It then converts the agreement's metric through the injected metric converter and builds the
 * domain ServiceLevelAgreement from the name, metric and description.
 */
using System;
using System.Text;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
    public class ServiceLevelAgreementConverter : IRestModelConverter<NewServiceLevelAgreement, ServiceLevelAgreement>
    {
        private readonly IServiceLevelAgreementConfig _config;
        private readonly IRestModelConverter<NewMetric, Metric> _metricConverter;

        public ServiceLevelAgreementConverter(
            IRestModelConverter<NewMetric, Metric> metricConverter,
            IServiceLevelAgreementConfig config)
        {
            _metricConverter = metricConverter;
            _config = config;
        }

        public ServiceLevelAgreement Convert(NewServiceLevelAgreement restModel)
        {
            // A null name is caught here first, which keeps the Length read below from throwing.
            Require.IsFalse(
                string.IsNullOrEmpty(restModel.Name),
                () => new ArgumentException<NewMetric>("MetricId name is required"));

            // Also rejects names made only of whitespace, such as "   ".
            Require.IsFalse(
                string.IsNullOrWhiteSpace(restModel.Name),
                () => new ArgumentException<NewMetric>("MetricId name is required"));

            // The limit is inclusive: with a maximum of 50, a 50-character name passes and a
            // 51-character name fails.
            Require.IsTrue(
                restModel.Name.Length <= _config.MaxMetricNameLength,
                () => new ArgumentException<NewMetric>("MetricId name is too long"));

            // A null description is allowed and skips the length check.
            Require.IsFalse(
                restModel.Description != null && restModel.Description.Length > _config.MaxMetricDescriptionLength,
                () => new ArgumentException<NewMetric>("MetricId description is too long"));

            // The metric is converted only after the name and description pass, so metric errors
            // surface second.
            var metric = _metricConverter.Convert(restModel.Metric);

            return new ServiceLevelAgreement(
                restModel.Name,
                metric,
                restModel.Description);
        }
    }
}
