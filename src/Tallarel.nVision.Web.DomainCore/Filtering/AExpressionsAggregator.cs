using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore.Filtering
{
    /// <summary>
    /// Joins predicates on T into one predicate over a single parameter.
    /// </summary>
    public abstract class AExpressionsAggregator<T>
    {
        private readonly List<Expression<Func<T, bool>>> _expressions;

        protected AExpressionsAggregator(IEnumerable<Expression<Func<T, bool>>> expressions)
        {
            _expressions = expressions.ToList();
        }

        /// <summary>
        /// What no predicates at all give: the neutral value of the join.
        /// </summary>
        protected abstract bool Empty { get; }

        protected abstract Expression Join(Expression left, Expression right);

        public Expression<Func<T, bool>> Aggregate()
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            var body = _expressions
                .Select(e => new ParameterReplacer(e.Parameters[0], parameter).Visit(e.Body))
                .DefaultIfEmpty(Expression.Constant(Empty))
                .Aggregate(Join);
            return Expression.Lambda<Func<T, bool>>(body, parameter);
        }
    }

    /// <summary>
    /// Matches when any of the predicates matches; none at all matches nothing.
    /// </summary>
    public class OrExpressionsAggregator<T> : AExpressionsAggregator<T>
    {
        public OrExpressionsAggregator(IEnumerable<Expression<Func<T, bool>>> expressions) : base(expressions)
        {
        }

        public OrExpressionsAggregator(params Expression<Func<T, bool>>[] expressions) : base(expressions)
        {
        }

        protected override bool Empty => false;

        protected override Expression Join(Expression left, Expression right) => Expression.OrElse(left, right);
    }

    /// <summary>
    /// Matches when all the predicates match; none at all matches everything.
    /// </summary>
    public class AndExpressionsAggregator<T> : AExpressionsAggregator<T>
    {
        public AndExpressionsAggregator(IEnumerable<Expression<Func<T, bool>>> expressions) : base(expressions)
        {
        }

        public AndExpressionsAggregator(params Expression<Func<T, bool>>[] expressions) : base(expressions)
        {
        }

        protected override bool Empty => true;

        protected override Expression Join(Expression left, Expression right) => Expression.AndAlso(left, right);
    }
}
