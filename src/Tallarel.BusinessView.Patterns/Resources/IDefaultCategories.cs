/*
 * Supplies the default category patterns together with a Language value.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.Patterns.Resources
{
    public interface IDefaultCategories
    {
        string Language { get; }
        List<CategoryPattern> GetCategoriesPatterns();
    }
}
