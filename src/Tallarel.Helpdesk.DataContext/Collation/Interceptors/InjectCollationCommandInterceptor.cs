/*
 * Rewrites the SQL text of each reader command just before it runs, replacing the collation
 * placeholder that the command tree interceptor put into string sort clauses. If the command comes
 * from exactly one RdbmsDataContext, the placeholder becomes a schema-quoted collation named after
 * that context's culture, or the default culture; otherwise the whole COLLATE placeholder phrase
 * is removed, so no placeholder reaches the database.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DataContext.Collation.Interceptors
{
    public class InjectCollationCommandInterceptor : DbCommandInterceptor
    {
        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            // Any context count other than one, or a single context of another type, leaves
            // context null.
            var context = interceptionContext.DbContexts.Count() == 1
                ? interceptionContext.DbContexts.Single() as RdbmsDataContext
                : null;

            var culture = context?.CultureContext?.Culture ?? Config.DefaultCulture;
            var collation = GetCollation(culture);

            if (context == null)
                command.CommandText = command.CommandText.Replace($"COLLATE {"___COLLATION___"}", string.Empty);
            else
                command.CommandText = command.CommandText.Replace("___COLLATION___", collation);

            base.ReaderExecuting(command, interceptionContext);
        }

        private string GetCollation(Culture culture)
        {
            // notice: collation names are case-sensitive
            return $@"""{Config.DefaultSchema}"".""{culture}""";
        }
    }
}
