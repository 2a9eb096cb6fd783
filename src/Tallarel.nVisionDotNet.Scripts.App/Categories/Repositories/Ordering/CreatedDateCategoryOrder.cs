/*
 * Ordering of categories by CreatedDate, ascending unless false is passed to the constructor,
 * which hands the direction to the AOrder base.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Ordering;

public sealed class CreatedDateCategoryOrder : AOrder<ScriptCategory, DateTime>
{
    public CreatedDateCategoryOrder(bool asc = true) : base(asc)
    {
    }

    public override Expression<Func<ScriptCategory, DateTime>> OrderFunc => x => x.CreatedDate;
}
