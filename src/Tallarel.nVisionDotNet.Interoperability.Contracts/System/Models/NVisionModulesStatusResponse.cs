/*
 * Reports which product areas are active, along with the server time zone, version and the names
 * of loaded modules. Every member is required and init-only, so the object is filled once when it
 * is created.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class NVisionModulesStatusResponse
{
    public required bool ActiveAdminCenter { get; init; }
    public required bool ActiveHelpdesk { get; init; }
    public required bool ActiveHelpdeskChat { get; init; }
    public required bool ActiveSmartTime { get; init; }
    public required bool ActiveConnectPro { get; init; }
    public required bool ActiveInventory { get; init; }
    public required bool ActiveReporting { get; init; }
    public required string ServerTimeZone { get; init; }
    public required string Version { get; init; }
    public required IReadOnlyCollection<string> LoadedModules { get; init; }
}
