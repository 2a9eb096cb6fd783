/*
 * Supplies a predicate matching the script whose id equals the value given at construction.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class IdScriptFilter : IFilter<Script>
{
    public IdScriptFilter(Guid id) => Id = id;

    public Guid Id { get; }

    public Expression<Func<Script, bool>> Filter => script => script.Id == this.Id;
}
