using System.Linq.Expressions;

namespace Tallarel.nVision.Web.DomainCore.Filtering
{
    /// <summary>
    /// Puts an expression where a lambda's parameter stood, so that joined predicates stay one
    /// plain tree that a LINQ provider can translate (no Invoke nodes).
    /// </summary>
    internal class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression _parameter;
        private readonly Expression _replacement;

        public ParameterReplacer(ParameterExpression parameter, Expression replacement)
        {
            _parameter = parameter;
            _replacement = replacement;
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            return node == _parameter ? _replacement : base.VisitParameter(node);
        }
    }
}
