/*
 * One rewrite: a request with this HTTP method whose path matches the Condition pattern gets
 * NewUrl as its path.
 */
namespace Tallarel.nVision.Web.RestApiHost.Middleware.UrlRewrite
{
    public class UrlRewriteRule
    {
        public string Condition { get; set; }
        public string Method { get; set; }
        public string NewUrl { get; set; }
    }
}
