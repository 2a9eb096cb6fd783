/*
 * Describes related data to load as a chain of nodes. Each node holds an untyped include
 * expression, its entity and parameter types, a collection flag, and at most one child.
 */
using System;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Include;

public interface IIncludeTreeExpression<TRoot>
{
    bool JoinMany { get; }
    internal IIncludeTreeNodeExpression Root { get; }
}

public interface IIncludeTreeNodeExpression
{
    internal bool JoinMany { get; }
    internal Type EntityType { get; }
    internal Type ParameterType { get; }
    internal bool IsEnumerable { get; }
    internal object IncludeExpression { get; }
    internal IIncludeTreeNodeExpression? Child { get; }
}
