/*
 * Rewrites a lambda typed on a derived class T into one that takes its base class TBase. It does
 * this by putting a cast from the new parameter to T wherever the old parameter appeared.
 */
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Common.App.Expressions;

public static class CastExpressionExtensions
{
    public static Expression<Func<TBase, TKey>> CastExpression<T, TBase, TKey>(this Expression<Func<T, TKey>> expr) where T : class, TBase where TBase : class
    {
        var param = Expression.Parameter(typeof(TBase), expr.Parameters[0].Name);
        // When compiled and invoked, this cast throws for a TBase argument that is not a T.
        var castParam = Expression.Convert(param, typeof(T));

        var body = new ParameterReplacer(expr.Parameters[0], castParam).Visit(expr.Body);

        return Expression.Lambda<Func<TBase, TKey>>(body, param);
    }

    private class ParameterReplacer(ParameterExpression oldParam, Expression newParam) : ExpressionVisitor
    {
        private readonly ParameterExpression _oldParam = oldParam;
        private readonly Expression _newParam = newParam;

        protected override Expression VisitParameter(ParameterExpression node)
        {
            // The match is by reference, so only the source lambda's own parameter is swapped;
            // parameters of any nested lambdas are left as they are.
            if (node == _oldParam)
                return _newParam;

            return base.VisitParameter(node);
        }
    }
}
