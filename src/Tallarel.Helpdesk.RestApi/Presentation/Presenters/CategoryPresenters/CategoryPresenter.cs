/*
 * Base mapping of a domain category onto a REST category model, shared by the richer category
 * presenters through the generic class.
 */
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    /// <summary>
    /// Non-generic presenter that yields the plain REST Category with only the base fields.
    /// </summary>
    public class CategoryPresenter : CategoryPresenter<Category>
    {

    }

    /// <summary>
    /// The new() constraint lets Present create any model type. Subclasses override Present, call
    /// this version first and then fill in their extra fields.
    /// </summary>
    public abstract class CategoryPresenter<TCategoryTestModel> : IPresenter<DomainModel.Category, TCategoryTestModel>
        where TCategoryTestModel : Category, new()
    {
        public virtual TCategoryTestModel Present(DomainModel.Category category)
        {
            return new TCategoryTestModel
            {
                Id = category.Id.ToString(),
                Name = category.Name,
                Description = category.Description,
                Default = category.Default,
                AvailableForAnonymousTicket = category.AvailableForAnonymousTicket,
                RestrictedVisibilityForTickets = category.RestrictedVisibilityForTickets,
                RestrictedVisibilityForArticles = category.RestrictedVisibilityForArticles,
                Deleted = category.Deleted,
            };
        }
    }
}
