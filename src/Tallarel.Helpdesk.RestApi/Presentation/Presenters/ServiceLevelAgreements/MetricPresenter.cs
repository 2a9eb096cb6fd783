/*
 * Builds the REST view of one SLA metric, combining the metric's own settings with data from its
 * owning agreement. Conditions are converted first through the condition presenter, and the
 * working week through the week presenter. Everything is then copied into a new REST Metric.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using MetricConditionRest = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.MetricConditionRest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class MetricPresenter : IPresenter<Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric>
    {
        private readonly IPresenter<MetricCondition, MetricConditionRest> _metricConditionPresenter;
        private readonly IPresenter<Week, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Week> _weekPresenter;

        public MetricPresenter(
            IPresenter<Week, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Week> weekPresenter,
            IPresenter<MetricCondition, MetricConditionRest> metricConditionPresenter)
        {
            _weekPresenter = weekPresenter;
            _metricConditionPresenter = metricConditionPresenter;
        }

        public Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric Present(Metric presentable)
        {
            // ToList on Conditions snapshots the collection before mapping. The final ToList makes
            // every condition presenter call happen here, before the result object exists, so an
            // unhandled condition type throws from this line.
            var conditions = presentable.Conditions.ToList().Select(c => _metricConditionPresenter.Present(c)).ToList();

            return new Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric()
            {
                Id = presentable.Id,
                Name = presentable.ServiceLevelAgreement.Name,
                Description =  presentable.ServiceLevelAgreement.Description,
                SubscriberEmail = presentable.SubscriberEmail,
                TimeResolveType = presentable.TimeResolveType,
                TimeLimit = presentable.Limit,
                CreationDate = presentable.CreationDate,
                ArchiveDate = presentable.ArchiveDate,
                UseFreeWorkDays = presentable.UseFreeWorkDays,
                UseWorkingHours = presentable.UseWorkingHours,
                Week = _weekPresenter.Present(presentable.WeekWorkingHours),
                Conditions = conditions,
                ServiceLevelAgreementId = presentable.ServiceLevelAgreement.Id
            };
        }
    }
}
