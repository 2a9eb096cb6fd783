using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders
{
    /// <summary>
    /// Filter builder for one condition type: the targets provider picks it by ConditionType and
    /// hands it conditions of that type only.
    /// </summary>
    internal abstract class AFilterBuilder<TCondition> : IFilterBuilder where TCondition : AutomationCondition
    {
        public Type ConditionType => typeof(TCondition);

        /// <summary>
        /// The type tests that the target type already decides ("is Ticket" on a ticket, "is
        /// TicketEvent" on a ticket) are folded away, so the filter also runs as SQL: Entity
        /// Framework translates type tests within one entity hierarchy only.
        /// </summary>
        public Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AutomationCondition condition)
        {
            return (Expression<Func<TTarget, bool>>)new TargetTypeTestFolder().Visit(BuildFilter<TTarget>((TCondition)condition));
        }

        protected abstract Expression<Func<TTarget, bool>> BuildFilter<TTarget>(TCondition condition);

        private class TargetTypeTestFolder : ExpressionVisitor
        {
            /// <summary>
            /// True when every value of the static type is of the tested type, false when no value
            /// can be (two unrelated classes), null when only the value tells.
            /// </summary>
            private static bool? Decide(Type staticType, Type testedType)
            {
                if (testedType.IsAssignableFrom(staticType))
                    return true;
                if (!staticType.IsAssignableFrom(testedType) && !staticType.IsInterface && !testedType.IsInterface)
                    return false;
                return null;
            }

            private static bool? ValueOf(Expression expression) => (expression as ConstantExpression)?.Value as bool?;

            protected override Expression VisitTypeBinary(TypeBinaryExpression node)
            {
                var decided = Decide(node.Expression.Type, node.TypeOperand);
                return decided.HasValue ? Expression.Constant(decided.Value) : base.VisitTypeBinary(node);
            }

            protected override Expression VisitUnary(UnaryExpression node)
            {
                var operand = Visit(node.Operand);
                if (node.NodeType == ExpressionType.TypeAs && Decide(operand.Type, node.Type) is bool decided)
                    return decided ? (operand.Type == node.Type ? operand : Expression.Convert(operand, node.Type)) : Expression.Constant(null, node.Type);
                if (node.NodeType == ExpressionType.Not && ValueOf(operand) is bool value)
                    return Expression.Constant(!value);
                return node.Update(operand);
            }

            protected override Expression VisitBinary(BinaryExpression node)
            {
                var left = Visit(node.Left);
                var right = Visit(node.Right);
                if (node.NodeType == ExpressionType.AndAlso || node.NodeType == ExpressionType.OrElse)
                {
                    // A decided side either decides the whole (false and ..., true or ...) or
                    // leaves the other side alone.
                    var absorbing = node.NodeType == ExpressionType.OrElse;
                    if (ValueOf(left) is bool l)
                        return l == absorbing ? Expression.Constant(l) : right;
                    if (ValueOf(right) is bool r)
                        return r == absorbing ? Expression.Constant(r) : left;
                }

                return node.Update(left, node.Conversion, right);
            }
        }
    }
}
