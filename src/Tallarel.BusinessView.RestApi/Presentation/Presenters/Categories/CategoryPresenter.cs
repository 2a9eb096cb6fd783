/*
 * Converts a domain category into its REST form: the name is copied and the id is turned into a
 * string. The input must not be null.
 */
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Categories;

public class CategoryPresenter : IPresenter<Category, RestModels.Resources.Categories.Category>
{
    public RestModels.Resources.Categories.Category Present(Category presentable)
    {
        return new RestModels.Resources.Categories.Category()
        {
            Id = presentable.Id.ToString(),
            Name = presentable.Name
        };
    }
}
