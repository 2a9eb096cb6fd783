/*
 * Builds a REST category usage entry from the ratio, passed through as Percentage, and the
 * category's total duration. The id and name are added when a category is present.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Categories;

public class CategoriesUsageRatioPresenter : IPresenter<CategoryUsageRatio, RestModels.Resources.Categories.CategoryUsage>
{
    public RestModels.Resources.Categories.CategoryUsage Present(CategoryUsageRatio presentable)
    {
        var categoriesRatio = new RestModels.Resources.Categories.CategoryUsage()
        {
            Percentage = presentable.Ratio,
            Total = presentable.CategoryUsage.Duration,
        };

        // A usage with no category still yields an entry; its Id and Name keep their defaults
        // instead of causing a failure.
        if (presentable.CategoryUsage.Category is not null)
        {
            categoriesRatio.Id = presentable.CategoryUsage.Category.Id.ToString();
            categoriesRatio.Name = presentable.CategoryUsage.Category.Name;
        }

        return categoriesRatio;
    }
}
