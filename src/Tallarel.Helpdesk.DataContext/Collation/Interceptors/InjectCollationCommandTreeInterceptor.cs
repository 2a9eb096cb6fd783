/*
 * Marks string sort clauses in storage-level query trees with a collation placeholder, which the
 * command interceptor later swaps for a real collation. Only query trees built for exactly one
 * RdbmsDataContext are rewritten; other trees pass through unchanged. The rewrite walks the query
 * with the placeholder visitor and wraps the result in a new tree with the original metadata and
 * data space.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Common.CommandTrees;

namespace Tallarel.Helpdesk.DataContext.Collation.Interceptors
{
    public class InjectCollationCommandTreeInterceptor : IDbCommandTreeInterceptor
    {
        public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
        {
            // Conceptual-model trees return early; only store-model (SSpace) trees are rewritten.
            if (interceptionContext.OriginalResult.DataSpace != DataSpace.SSpace)
                return;

            var command = interceptionContext.Result as DbQueryCommandTree;
            var applied = interceptionContext.DbContexts.Count() == 1 && interceptionContext.DbContexts.Single() is RdbmsDataContext;

            if (command != null)
            {
                if (applied)
                    interceptionContext.Result = GetCommandWithCollationPlaceholderSet(command);
            }
        }

        private DbQueryCommandTree GetCommandWithCollationPlaceholderSet(DbQueryCommandTree originalCommand)
        {
            // This string must match the text the command interceptor searches for, or the
            // placeholder would stay in the SQL.
            var visitor = new InjectCollationPlaceholderCommandVisitor("___COLLATION___");
            var expression = originalCommand.Query.Accept(visitor);

            return new DbQueryCommandTree(originalCommand.MetadataWorkspace, originalCommand.DataSpace, expression);
        }
    }
}
