/*
 * Presents an SLA as its Id plus the REST form of each of its metrics, delegating each metric to
 * the injected metric presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using ServiceLevelAgreement = Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.ServiceLevelAgreement;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class ServiceLevelAgreementPresenter : IPresenter<Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.ServiceLevelAgreement, ServiceLevelAgreement>
    {
        private readonly IPresenter<Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric> _metricPresenter;

        public ServiceLevelAgreementPresenter(IPresenter<Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric> metricPresenter)
        {
            _metricPresenter = metricPresenter;
        }
        

        public ServiceLevelAgreement Present(Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.ServiceLevelAgreement presentable)
        {
            return new ServiceLevelAgreement()
            {
                Id = presentable.Id,
                Metrics = presentable.Metrics.Select(m => _metricPresenter.Present(m)).ToList()
            };
        }
    }
}
