/*
 * Base for script orders that sort by a key the subclass supplies, then by script name, where a
 * null or empty name becomes an empty string so ties break the same way.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public abstract class BaseScriptOrder<TKey>
    : AOrderThenOrder<Script, TKey, string>
{
    protected BaseScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, string>> ThenOrderFunc
        => x => string.IsNullOrEmpty(x.Name) ? string.Empty : x.Name;
}
