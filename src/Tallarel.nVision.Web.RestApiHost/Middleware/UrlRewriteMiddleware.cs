/*
 * Rewrites the request path before later stages see it. Rules are tried in list order, and the
 * first whose method equals the request method and whose regex Condition matches the path applies,
 * so at most one rule takes effect per request.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Tallarel.nVision.Web.RestApiHost.Middleware.UrlRewrite;
using Microsoft.Owin;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage] 
    public sealed class UrlRewriteMiddleware : BaseMiddleware
    {
        private readonly UrlRewriteOptions _urlRewriteOptions;

        public UrlRewriteMiddleware(OwinMiddleware next, UrlRewriteOptions options) : base(next)
        {
            _urlRewriteOptions = options;
        }

        public override Task Invoke(IOwinContext context)
        {
            // The comparison is ordinal and case-sensitive, so a rule whose Method is "get" never
            // matches a GET request.
            var correctUrlRules = _urlRewriteOptions.Rules.Where(w => 
                    w.Method == context.Request.Method);

            var urlPath = context.Request.Path.Value;
                
            foreach (var rule in correctUrlRules)
            {
                // Unless the pattern uses ^ and $, it matches anywhere: "/old" also matches
                // "/api/old/items". A null Condition makes Regex.IsMatch throw.
                if (Regex.IsMatch(urlPath, rule.Condition))
                {
                    // Only the path is replaced, the query string stays, and NewUrl is taken
                    // literally with no group substitution; PathString rejects a value that does
                    // not begin with "/".
                    context.Request.Path = new PathString(rule.NewUrl);
                    break;
                }
            }

            return Next.Invoke(context);
        }
    }
}
