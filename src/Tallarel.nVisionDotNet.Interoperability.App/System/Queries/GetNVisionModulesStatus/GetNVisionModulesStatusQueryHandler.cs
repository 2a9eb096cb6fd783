/*
 * Reports the server's version, time zone, loaded modules and which product features are active.
 * It overrides two handlers of MultiModeQueryHandler, one per mode, and the base class chooses
 * which one runs. Both handlers read the version from the entry assembly's file version. Both
 * report the local time zone as an IANA ID and list the names of all modules from
 * IModuleInfoProvider. In ConnectPro mode the feature flags are fixed. In nVision mode they come
 * from configuration, the enabled state of the Reporting module, and the HostSettings flag enums.
 */
using Tallarel.nVisionDotNet.Common.App.Modules;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System.Diagnostics;
using System.Reflection;
using TimeZoneConverter;

namespace Tallarel.nVisionDotNet.Interoperability.App.System.Queries.GetNVisionModulesStatus;

public class GetNVisionModulesStatusQueryHandler : MultiModeQueryHandler<GetNVisionModulesStatusQuery, NVisionModulesStatusResponse>
{
    private readonly IModuleInfoProvider moduleInfoProvider;
    private readonly IConfiguration configuration;
    private readonly IOptions<HostSettings> hostSettings;

    public GetNVisionModulesStatusQueryHandler(IModuleInfoProvider moduleInfoProvider, IConfiguration configuration, IOptions<HostSettings> hostSettings)
    {
        this.moduleInfoProvider = moduleInfoProvider;
        this.configuration = configuration;
        this.hostSettings = hostSettings;
    }

    protected override Task<NVisionModulesStatusResponse> HandleConnectPro(GetNVisionModulesStatusQuery request,
        CancellationToken cancellationToken)
    {
        // "???" remains only when the entry assembly or its location is unavailable. For example,
        // Location is empty in single-file apps. A file with no FileVersion yields an empty string
        // instead.
        var version = "???";
        var entryAssemblyLocation = Assembly.GetEntryAssembly()?.Location;
        if (!string.IsNullOrEmpty(entryAssemblyLocation))
        {
            version = FileVersionInfo.GetVersionInfo(entryAssemblyLocation).FileVersion ?? "";
        }

        // On Windows the local ID is a Windows zone name, such as "W. Europe Standard Time", and
        // TZConvert turns it into "Europe/Berlin". Where the system already uses IANA IDs, the ID
        // is used as is.
        var timeZone = TimeZoneInfo.Local.HasIanaId ? TimeZoneInfo.Local.Id : TZConvert.WindowsToIana(TimeZoneInfo.Local.Id);

        // ConnectPro mode reports only chat and ConnectPro as active.
        return Task.FromResult(new NVisionModulesStatusResponse
        {
            Version = version,
            ActiveHelpdesk = false,
            ActiveHelpdeskChat = true,
            ActiveSmartTime = false,
            ActiveAdminCenter = false,
            ActiveConnectPro = true,
            ActiveInventory = false,
            ActiveReporting = false,
            ServerTimeZone = timeZone,
            LoadedModules = moduleInfoProvider.ModuleInfos.Select(x => x.Name).ToArray()
        });
    }

    protected override Task<NVisionModulesStatusResponse> HandleNVision(GetNVisionModulesStatusQuery request,
        CancellationToken cancellationToken)
    {
        // GetValue<bool> returns false when the key is missing.
        var chatEnabled = configuration.GetValue<bool>("ModuleSettings:Chat:Enabled");

        // If no module named exactly "Reporting" is loaded, reporting is reported as off.
        var reportingEnabled = moduleInfoProvider.ModuleInfos.FirstOrDefault(m => m.Name == "Reporting")?.IsEnabled ?? false;

        var version = "???";
        var entryAssemblyLocation = Assembly.GetEntryAssembly()?.Location;
        if (!string.IsNullOrEmpty(entryAssemblyLocation))
        {
            version = FileVersionInfo.GetVersionInfo(entryAssemblyLocation).FileVersion ?? "";
        }
        
        var timeZone = TimeZoneInfo.Local.HasIanaId ? TimeZoneInfo.Local.Id : TZConvert.WindowsToIana(TimeZoneInfo.Local.Id);

        // Helpdesk, SmartTime and AdminCenter are tested against NVisionActiveModules. Inventory
        // is tested against the separate NVisionModules flags. ConnectPro is always false in this
        // mode.
        return Task.FromResult(new NVisionModulesStatusResponse
        {
            Version = version,
            ActiveHelpdesk = hostSettings.Value.NVisionActiveModules.HasFlag(NVisionActiveModules.TechnicianCenter),
            ActiveHelpdeskChat = chatEnabled,
            ActiveSmartTime = hostSettings.Value.NVisionActiveModules.HasFlag(NVisionActiveModules.DesktopTimeClock),
            ActiveAdminCenter = hostSettings.Value.NVisionActiveModules.HasFlag(NVisionActiveModules.AdministratorCenter),
            ActiveConnectPro = false,
            ActiveInventory = hostSettings.Value.NVisionModules.HasFlag(NVisionModules.Inventory),
            ActiveReporting = reportingEnabled,
            ServerTimeZone = timeZone,
            LoadedModules = moduleInfoProvider.ModuleInfos.Select(x => x.Name).ToArray()
        });
    }
}
