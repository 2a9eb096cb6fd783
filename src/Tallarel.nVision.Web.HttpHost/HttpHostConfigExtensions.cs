namespace Tallarel.nVision.Web.HttpHost
{
    public static class HttpHostConfigExtensions
    {
        public static bool IsHttps(this IHttpHostConfig config)
        {
            // The comparison is case-sensitive, so "HTTPS" does not count and skips HSTS.
            return config.HttpScheme == "https";
        }
    }
}
