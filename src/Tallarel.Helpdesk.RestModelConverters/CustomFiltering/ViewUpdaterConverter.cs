/*
 * Converts a view update request into a ViewUpdater, passing id, name and show through; conditions
 * are converted with the injected condition converter only when flagged for update, and otherwise
 * are marked to keep.
 */
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Vision.Web.PropertyUpdater;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.RestModelConverters.CustomFiltering
{
    internal class ViewUpdaterConverter : IRestModelConverter<ViewUpdate, ViewUpdater>
    {
        private readonly IRestModelConverter<NewBaseViewCondition, ViewCondition> _viewConditionConverter;

        public ViewUpdaterConverter(IRestModelConverter<NewBaseViewCondition, ViewCondition> viewConditionConverter)
        {
            _viewConditionConverter = viewConditionConverter;
        }

        public ViewUpdater Convert(ViewUpdate restModel)
        {
            var viewConditionsUpdate = PropertyUpdater<IEnumerable<ViewCondition>>.Keep();
            if (restModel.Conditions.NeedsUpdate)
            {
                // ToArray materialises the converted conditions so the Order values set below stay
                // on the same objects handed to the updater; a lazy Select would convert again on
                // each enumeration.
                var conditions = restModel.Conditions.NewValue.Select(_viewConditionConverter.Convert).ToArray();

                // Orders are 1-based by request position, so three conditions get 1, 2 and 3.
                var order = 0;
                foreach (var cond in conditions)
                {
                    cond.Order = ++order;
                }

                viewConditionsUpdate = PropertyUpdater<IEnumerable<ViewCondition>>.Update(conditions);
            }
            
            return new ViewUpdater
            {
                Id = restModel.Id,
                Name = restModel.Name,
                Show = restModel.Show,
                Conditions = viewConditionsUpdate
            };
        }
    }
}
