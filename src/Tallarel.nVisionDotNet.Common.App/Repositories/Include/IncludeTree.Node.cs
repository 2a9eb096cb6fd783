/*
 * Abstract node of an include tree for entity type T: it keeps an untyped include expression and a
 * lazily created list of child nodes, and subclasses supply JoinMany and ParameterType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Include;

public abstract partial class IncludeTreeExpression<T>:IIncludeTreeNodeExpression
    where T : class
{
    private List<IIncludeTreeNodeExpression> _childNodes;
    public abstract bool JoinMany { get; }
    public abstract Type ParameterType { get; }
    
    public Type EntityType => typeof(T);
    
    public object IncludeExpression { get; }
    
    /// <summary>
    /// Until the first AddChild call the list is null, so this yields an empty array and callers
    /// can enumerate without a null check.
    /// </summary>
    public IEnumerable<IIncludeTreeNodeExpression> Children =>
        this._childNodes?.AsEnumerable() ?? Array.Empty<IIncludeTreeNodeExpression>();

    protected IncludeTreeExpression(object includeExpression)
    {
        IncludeExpression = includeExpression;
    }

    protected internal void AddChild(IIncludeTreeNodeExpression child)
    {
        _childNodes ??= new List<IIncludeTreeNodeExpression>();
        _childNodes.Add(child);
    }
}
