/*
 * Sorts script versions by their integer number, ascending unless the caller passes false; the
 * version specification passes false to get the highest numbers first.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class NumberScriptVersionOrder
    : AOrder<ScriptVersion, int>
{
    public NumberScriptVersionOrder(bool asc = true)
        : base(asc)
    {
    }

    public override Expression<Func<ScriptVersion, int>> OrderFunc
        => x => x.Number;
}
