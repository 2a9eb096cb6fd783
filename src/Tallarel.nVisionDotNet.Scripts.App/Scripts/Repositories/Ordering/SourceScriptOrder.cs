/*
 * Sorts scripts by their source value, with the inherited name key ordering scripts that share a
 * source.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class SourceScriptOrder
    : BaseScriptOrder<ScriptSource>
{
    public SourceScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, ScriptSource>> OrderFunc
        => x => x.Source;
}
