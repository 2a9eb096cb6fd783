/*
 * A fixed catalog of ten predefined template spaces, each with a code and a display name. All
 * lists them, Of and GetByCodes look spaces up by code, and ToEnum maps a space to the domain's
 * PredefinedSpaceType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;

public sealed record PredefinedReportTemplateSpace(string Code, string Name)
{
    public static readonly PredefinedReportTemplateSpace Other = new("Other", "Other");

    public static readonly PredefinedReportTemplateSpace Helpdesk = new("Helpdesk", "Helpdesk");

    public static readonly PredefinedReportTemplateSpace SmartTime = new("SmartTime", "SmartTime");

    public static readonly PredefinedReportTemplateSpace Inventory = new("Inventory", "Inventory");

    public static readonly PredefinedReportTemplateSpace Alerts = new("Alerts", "Alerts");

    public static readonly PredefinedReportTemplateSpace Network = new("Network", "Network");

    public static readonly PredefinedReportTemplateSpace UsersMonitoring = new("UsersMonitoring", "User monitoring");

    public static readonly PredefinedReportTemplateSpace DevicesMonitoring = new("DevicesMonitoring", "Device monitoring");

    public static readonly PredefinedReportTemplateSpace DataGuard = new("DataGuard", "DataGuard");

    public static readonly PredefinedReportTemplateSpace HeadersAndFooters = new("HeadersAndFooters", "Headers and footers");

    /// <summary>
    /// Only spaces in this list can be found by Of or GetByCodes, and each one must be declared
    /// above it.
    /// </summary>
    public static IReadOnlyList<PredefinedReportTemplateSpace> All = [
        Other, Helpdesk, SmartTime, Inventory, Alerts, Network, UsersMonitoring, DevicesMonitoring, DataGuard,
        HeadersAndFooters
    ];

    /// <summary>
    /// Matching ignores case. An unknown or null code returns null.
    /// </summary>
    public static PredefinedReportTemplateSpace? Of(string code)
    {
        return All.FirstOrDefault(x => x.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Matching uses the sequence's own Contains, which for an array or list is case-sensitive.
    /// Results follow the order of All.
    /// </summary>
    public static IReadOnlyList<PredefinedReportTemplateSpace> GetByCodes(IEnumerable<string> codes)
    {
        return All.Where(x => codes.Contains(x.Code)).ToList();
    }

    /// <summary>
    /// The mapping works on the exact, case-sensitive Code. Example: HeadersAndFooters gives
    /// PredefinedSpaceType.Other, the same value Other gives. A record built with any other code,
    /// such as "helpdesk", throws ArgumentOutOfRangeException.
    /// </summary>
    public PredefinedSpaceType ToEnum()
    {
        return Code switch
        {
            "Other" => PredefinedSpaceType.Other,
            "Helpdesk" => PredefinedSpaceType.Helpdesk,
            "SmartTime" => PredefinedSpaceType.SmartTime,
            "Inventory" => PredefinedSpaceType.Inventory,
            "Alerts" => PredefinedSpaceType.Alerts,
            "Network" => PredefinedSpaceType.Network,
            "UsersMonitoring" => PredefinedSpaceType.UsersMonitoring,
            "DevicesMonitoring" => PredefinedSpaceType.DevicesMonitoring,
            "DataGuard" => PredefinedSpaceType.DataGuard,
            "HeadersAndFooters" => PredefinedSpaceType.Other,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
