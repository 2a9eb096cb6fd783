/*
 * Sorts scripts by whether they have a published version number; ascending puts unpublished
 * (false) before published (true), with names breaking ties.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class WithPublishVersionScriptOrder
    : BaseScriptOrder<bool>
{
    public WithPublishVersionScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, bool>> OrderFunc
        => x => x.PublishedVersionNumber.HasValue;
}
