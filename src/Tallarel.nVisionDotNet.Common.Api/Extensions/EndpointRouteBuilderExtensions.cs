/*
 * Derives a hub's route from its type name and maps the hub there, so documentation and endpoint
 * mapping share one path rule.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions;

public static class EndpointRouteBuilderExtensions
{
    public static string HubPathFunc(string hubName)
    {
        // For example, "ChatHub" becomes "chat-hub", then "chat", giving "/signalr-v2/chat".
        var hubPath = JsonNamingPolicy.KebabCaseLower.ConvertName(hubName).Replace("-hub", string.Empty);
        return $"/signalr-v2/{hubPath}";
    }

    public static IEndpointRouteBuilder MapHubWithPath<THub>(this IEndpointRouteBuilder builder) where THub : Hub
    {
        builder.MapHub<THub>(HubPathFunc(typeof(THub).Name));
        return builder;
    }
}
