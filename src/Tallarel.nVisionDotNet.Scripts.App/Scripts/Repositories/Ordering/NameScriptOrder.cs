/*
 * Sorts scripts by name alone, with no secondary key; null and empty names both map to an empty
 * string, so they group together.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class NameScriptOrder
    : AOrder<Script, string>
{
    public NameScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, string>> OrderFunc
        => x => string.IsNullOrEmpty(x.Name) ? string.Empty : x.Name;
}
