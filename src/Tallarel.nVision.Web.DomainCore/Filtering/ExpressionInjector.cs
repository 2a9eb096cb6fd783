using System;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore.Filtering
{
    /// <summary>
    /// Applies a predicate written for a related object (TInner) to TSource through a selector,
    /// e.g. a user filter to ticket events through e => e.User.
    /// </summary>
    public class ExpressionInjector<TSource, TInner, TResult>
    {
        private readonly Expression<Func<TSource, TInner>> _selector;
        private readonly Expression<Func<TInner, TResult>> _expression;

        public ExpressionInjector(Expression<Func<TSource, TInner>> selector, Expression<Func<TInner, TResult>> expression)
        {
            _selector = selector;
            _expression = expression;
        }

        public Expression<Func<TSource, TResult>> InjectExpression()
        {
            var body = new ParameterReplacer(_expression.Parameters[0], _selector.Body).Visit(_expression.Body);
            return Expression.Lambda<Func<TSource, TResult>>(body, _selector.Parameters);
        }
    }
}
