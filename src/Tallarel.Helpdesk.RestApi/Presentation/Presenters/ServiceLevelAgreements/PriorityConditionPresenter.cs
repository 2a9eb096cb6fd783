/*
 * Converts a priority SLA condition into its REST form. The id, condition type and operator are
 * turned into strings, and each priority in the condition's values is mapped by the injected
 * priority presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class PriorityConditionPresenter : IPresenter<PriorityMetricCondition, MultipleConditionValues<Priority>>
    {
        /// <summary>
        /// The REST priority shape in Argument comes entirely from this presenter.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.Priority, RestModels.Resources.Priorities.Priority> _priorityPresenter;

        public PriorityConditionPresenter(IPresenter<Helpdesk.DomainModel.Priority, RestModels.Resources.Priorities.Priority> priorityPresenter)
        {
            _priorityPresenter = priorityPresenter;
        }

        public MultipleConditionValues<Priority> Present(PriorityMetricCondition presentable)
        {
            // Values are presented in source order and collected eagerly with ToList, so the DTO
            // keeps a fixed list. An empty Values gives an empty Argument list.
            var priorityCondition = new MultipleConditionValues<Priority>
                                        {
                                            Id = presentable.Id.ToString(),
                                            Type = presentable.ConditionType.ToString(),
                                            Operator = presentable.Operator.ToString(),
                                            Argument = presentable.Values.Select(prio => _priorityPresenter.Present(prio)).ToList()
                                        };

            return priorityCondition;
        }
    }
}
