using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Repositories.Include;

public abstract partial class IncludeTreeExpression<T>
{
    /// <summary>
    /// True when this node includes a collection.
    /// </summary>
    public abstract bool IsEnumerable { get; }

    /// <summary>
    /// The node included after this one (ThenInclude); the first child when there are several.
    /// </summary>
    public IIncludeTreeNodeExpression? Child => Children.FirstOrDefault();

    /// <summary>
    /// This node or one below it includes a collection, so the query is split.
    /// </summary>
    protected bool JoinsMany => IsEnumerable || Children.Any(x => x.JoinMany);
}

/// <summary>
/// Includes the reference <typeparamref name="TProperty"/> of <typeparamref name="TEntity"/>, inside
/// an include tree that starts at <typeparamref name="TRoot"/>.
/// </summary>
public class ThenIncludeSingle<TEntity, TProperty, TRoot> : IncludeTreeExpression<TEntity>, IIncludeTreeExpression<TRoot>
    where TEntity : class
    where TProperty : class
{
    private readonly IIncludeTreeNodeExpression? _root;

    internal ThenIncludeSingle(Expression<Func<TEntity, TProperty>> include, IIncludeTreeNodeExpression? root)
        : base(include)
    {
        _root = root;
    }

    public override bool JoinMany => JoinsMany;
    public override bool IsEnumerable => false;
    public override Type ParameterType => typeof(TProperty);

    bool IIncludeTreeExpression<TRoot>.JoinMany => ((IIncludeTreeExpression<TRoot>)this).Root.JoinMany;
    IIncludeTreeNodeExpression IIncludeTreeExpression<TRoot>.Root => _root ?? this;

    /// <summary>
    /// Also includes a reference of the included entity; returns the new node, whose tree is this one.
    /// </summary>
    public ThenIncludeSingle<TProperty, TNext, TRoot> ThenInclude<TNext>(Expression<Func<TProperty, TNext>> include)
        where TNext : class
    {
        var root = ((IIncludeTreeExpression<TRoot>)this).Root;
        var child = new ThenIncludeSingle<TProperty, TNext, TRoot>(include, root);
        AddChild(child);
        return child;
    }
}

public class IncludeSingle<TEntity, TProperty> : ThenIncludeSingle<TEntity, TProperty, TEntity>
    where TEntity : class
    where TProperty : class
{
    public IncludeSingle(Expression<Func<TEntity, TProperty>> include) : base(include, null)
    {
    }
}

/// <summary>
/// Includes the collection of <typeparamref name="TProperty"/> of <typeparamref name="TEntity"/>.
/// </summary>
public class IncludeMany<TEntity, TProperty> : IncludeTreeExpression<TEntity>, IIncludeTreeExpression<TEntity>
    where TEntity : class
{
    public IncludeMany(Expression<Func<TEntity, IEnumerable<TProperty>>> include) : base(include)
    {
    }

    public override bool JoinMany => true;
    public override bool IsEnumerable => true;
    public override Type ParameterType => typeof(TProperty);

    IIncludeTreeNodeExpression IIncludeTreeExpression<TEntity>.Root => this;
}
