/*
 * Policy names registered by ConfigureCommonAuthorization, each tied to one program mode.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization;

public static class CommonPolicy
{
    public const string NVisionMode = "NVisionMode";
    public const string ConnectProMode = "ConnectProMode";
}
