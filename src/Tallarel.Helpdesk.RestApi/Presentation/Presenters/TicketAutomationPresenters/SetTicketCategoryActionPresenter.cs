/*
 * Presents a set-category ticket action as a REST action with a generic argument: the category
 * presented with its folder, or null when the action has no category.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class SetTicketCategoryActionPresenter : ATicketActionPresenter<SetTicketCategoryAction, ActionWithArgument>
    {
        /// <summary>
        /// Turns a domain category into the view that includes its folder, and is called only when
        /// the action has a category.
        /// </summary>
        private readonly IPresenter<Category, CategoryWithCategoryFolder> _categoryPresenter;

        public SetTicketCategoryActionPresenter(IPresenter<Category, CategoryWithCategoryFolder> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public override ActionWithArgument Present(SetTicketCategoryAction action)
        {
            // The identity, type and deleted flag come from the base presenter, and only the
            // argument is added here.
            var rest = base.Present(action);
            // The cast to Object gives both branches of the conditional a common type; a missing
            // category yields a null argument.
            rest.Argument = action.Category == null ? (Object)null : _categoryPresenter.Present(action.Category);

            return rest;
        }
    }
}
