/*
 * Settings read by HttpHost and FirewallService: bind host, port, paths, CORS switch.
 */
namespace Tallarel.Helpdesk.HttpHost
{
	public interface IHttpHostConfig
	{
		string HttpHost { get; }

		int HttpPort { get; }

		string RestApiPath { get; }

		string FrontEnd_StaticContentPath { get; }

		bool EnableCorsOnRestApi { get; }

	}
}
