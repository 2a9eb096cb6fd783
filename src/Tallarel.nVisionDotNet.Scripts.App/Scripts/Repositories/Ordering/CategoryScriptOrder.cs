/*
 * Sorts scripts by their category's name, with the inherited script-name key breaking ties inside
 * a category.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class CategoryScriptOrder
    : BaseScriptOrder<string>
{
    public CategoryScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, string>> OrderFunc
        => x => x.Category.Name;
}
