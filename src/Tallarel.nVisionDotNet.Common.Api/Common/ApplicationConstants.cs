/*
 * Defines one shared constant holding the SignalR hub base path.
 */
namespace Tallarel.nVisionDotNet.Common.Api.Common;

public static class ApplicationConstants
{
    public const string SignalRHubPath = "/signalr-v2";
}
