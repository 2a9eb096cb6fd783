/*
 * Exposes HTTP hosting settings that are read from appSettings again on every property access,
 * with fallback values when a key is absent.
 */
using System.Configuration;

namespace Tallarel.nVision.Web.Configuration
{
    public abstract class ACommonHttpHostConfig
    {
        public bool EnableCorsOnRestApi => bool.Parse(ConfigurationManager.AppSettings["Http_EnableCorsOnRestApi"] ?? "false");

        public bool DevelopmentMode => bool.Parse(ConfigurationManager.AppSettings["EnableOpenAPI"] ?? "false");

        public string HttpHost => ConfigurationManager.AppSettings["Http_Host_Web"] ?? "127.0.0.1";

        /// <summary>
        /// With no Http_Port_Web key, the port is 23590 when Service_ConnectProMode is true and
        /// 3590 otherwise; a present but non-numeric value throws on parse.
        /// </summary>
        public int HttpPort => int.Parse(ConfigurationManager.AppSettings["Http_Port_Web"] ?? (bool.Parse(ConfigurationManager.AppSettings["Service_ConnectProMode"] ?? "false") ? "23590" : "3590"));

        public string HttpScheme => "http";

        public string RestApiPath => ConfigurationManager.AppSettings["RestApiPath"];

    }
}
