/*
 * Ordering of categories by name; unlike the created-date order, the caller must always choose the
 * direction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Ordering;

public sealed class NameCategoryOrder : AOrder<ScriptCategory, String>
{
    public NameCategoryOrder(bool asc) : base(asc)
    {
    }

    /// <summary>
    /// Null names are mapped to the empty string, so they sort together with empty names rather
    /// than as null.
    /// </summary>
    public override Expression<Func<ScriptCategory, String>> OrderFunc => x => string.IsNullOrEmpty(x.Name)
                                                                             ? string.Empty
                                                                             : x.Name;
}
