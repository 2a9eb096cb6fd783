/*
 * Rebuilds each sort clause over a String-typed expression with the given collation and keeps its
 * ascending or descending direction. Sort clauses of other types are returned as they are, and the
 * rest of the tree is handled by the default visitor.
 */
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;

namespace Tallarel.Helpdesk.DataContext.Collation.Interceptors
{
    internal class InjectCollationPlaceholderCommandVisitor : DefaultExpressionVisitor
    {
        private readonly string _collation;

        public InjectCollationPlaceholderCommandVisitor(string collationPlaceholder)
        {
            _collation = collationPlaceholder;
        }

        protected override DbSortClause VisitSortClause(DbSortClause clause)
        {
            if (clause.Expression.ResultType.EdmType.Name != "String")
                return clause;

            var result = clause.Ascending
                ? DbExpressionBuilder.ToSortClause(clause.Expression, _collation)
                : DbExpressionBuilder.ToSortClauseDescending(clause.Expression, _collation);

            return result;
        }
    }
}
