/*
 * Settings for the web host: listening scheme, host and port, the static front-end folder, and the
 * CORS and development flags.
 */
namespace Tallarel.nVision.Web.HttpHost
{
    public interface IHttpHostConfig
    {
        bool EnableCorsOnRestApi { get; }

        bool DevelopmentMode { get; }

        string FrontEnd_StaticContentPath { get; }

        string HttpHost { get; }

        int HttpPort { get; }

        string HttpScheme { get; }

        string RestApiPath { get; }
    }
}
