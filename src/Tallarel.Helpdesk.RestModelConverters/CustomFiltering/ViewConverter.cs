using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.CustomFiltering
{
    /// <summary>
    /// Builds a new view from the request; only custom views, the user's own or global ones, may be
    /// created this way.
    /// </summary>
    internal class ViewConverter : IRestModelConverter<NewView, View>
    {
        private readonly IRestModelConverter<NewBaseViewCondition, ViewCondition> _viewConditionConverter; 

        public ViewConverter(IRestModelConverter<NewBaseViewCondition, ViewCondition> viewConditionConverter)
        {
            _viewConditionConverter = viewConditionConverter;
        }

        public View Convert(NewView restModel)
        {
            var view = new View(ValidateViewType(restModel.ViewType))
            {
                Name = restModel.Name,
                Conditions = restModel.Conditions.Select(_viewConditionConverter.Convert).ToList()
            };

            // Orders are assigned from 1 in request order, so three conditions get 1, 2 and 3; an
            // empty list yields a view with no conditions.
            var order = 0;
            foreach (var cond in view.Conditions)
            {
                cond.Order = ++order;
            }

            return view;
        }

        /// <summary>
        /// Throws for any view type other than Custom or GlobalAdminsCustom, before the view is built.
        /// </summary>
        private static ViewType ValidateViewType(ViewType viewType)
        {
            Require.IsTrue<ArgumentException<ViewType>>(viewType == ViewType.Custom || viewType == ViewType.GlobalAdminsCustom,
                () => new ArgumentException<ViewType>($"{viewType} is not correct value for new view type"));
            
            return viewType;
        }
    }
}
