/*
 * Supplies a predicate that keeps only scripts whose OneTimeScript flag is false.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class NonOneTimeScriptFilter() : IFilter<Script>
{
    public Expression<Func<Script, bool>> Filter =>
        script => !script.OneTimeScript;
}
