/*
 * Holds the rewrite rules UrlRewriteMiddleware checks in list order; the list starts empty and is
 * filled in place, since the property has no setter.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.RestApiHost.Middleware.UrlRewrite
{
    public class UrlRewriteOptions
    {
        public UrlRewriteOptions()
        {
            Rules = new List<UrlRewriteRule>();
        }

        public List<UrlRewriteRule> Rules { get; }
    }
}
