/*
 * Maps a domain view to a REST view that carries its conditions. Each condition is converted by
 * the condition presenter supplied in the constructor.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class ViewWithConditionsPresenter : IPresenter<View, ViewWithConditions>
    {
        private readonly IPresenter<ViewCondition, ViewBaseCondition> _viewConditionPresenter;

        public ViewWithConditionsPresenter(IPresenter<ViewCondition, ViewBaseCondition> viewConditionPresenter)
        {
            _viewConditionPresenter = viewConditionPresenter;
        }

        public ViewWithConditions Present(View presentable)
        {
            // Conditions are sorted ascending by Order before being presented, so the REST list
            // follows Order rather than storage order. OrderBy is stable, so conditions with equal
            // Order keep their original sequence.
            return new ViewWithConditions
            {
                Id = presentable.Id,
                ViewType = presentable.ViewType,
                Name = presentable.Name,
                Show = presentable.Show,
                Order = presentable.Order,
                Conditions = presentable.Conditions.OrderBy(x => x.Order).Select(_viewConditionPresenter.Present).ToList()
            };
        }
    }
}
