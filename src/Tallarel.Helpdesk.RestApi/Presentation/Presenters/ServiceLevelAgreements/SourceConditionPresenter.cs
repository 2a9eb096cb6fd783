/*
 * Converts a ticket-source SLA condition into its REST form. Unlike the other condition
 * presenters, it holds a single value, which is stringified into Argument, so no nested presenter
 * is needed.
 */
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class SourceConditionPresenter : IPresenter<Helpdesk.DomainModel.ServiceLevelAgreements.Condition.SourceMetricCondition, SourceMetricCondition>
    {
        public SourceMetricCondition Present(Helpdesk.DomainModel.ServiceLevelAgreements.Condition.SourceMetricCondition presentable)
        {
            // The domain and REST types are both named SourceMetricCondition. The unqualified name
            // here is the REST one, taken from the using directive.
            var sourceCondition = new SourceMetricCondition()
                                      {
                                          Id = presentable.Id.ToString(),
                                          Type = presentable.ConditionType.ToString(),
                                          Operator = presentable.Operator.ToString(),
                                          Argument = presentable.Value.ToString()
                                      };

            return sourceCondition;
        }
    }
}
