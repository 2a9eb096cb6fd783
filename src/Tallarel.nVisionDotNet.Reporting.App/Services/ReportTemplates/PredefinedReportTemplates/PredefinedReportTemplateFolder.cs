/*
 * A fixed catalog of 28 predefined report template folders, each with a code, a display name and
 * the space it belongs to. Every code matches its field name. All lists the folders in declaration
 * order, and Of and GetByCodes look folders up by code within that list. Because these are
 * records, two folders compare equal when code, name and space all match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;

public sealed record PredefinedReportTemplateFolder(string Code, string Name, PredefinedReportTemplateSpace Space)
{
    /// <summary>
    /// The only folder in the Other space.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder OtherSubReports = new("OtherSubReports", "Subreports",
        PredefinedReportTemplateSpace.Other);

    /// <summary>
    /// The Helpdesk space holds the seven folders from here through HelpdeskTickets.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder HelpdeskClosedTickets = new("HelpdeskClosedTickets",
        "Closed tickets", PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskActivity = new("HelpdeskActivity", "Activity",
        PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskUnclosedTickets = new("HelpdeskUnclosedTickets",
        "Unclosed tickets", PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskClosedTicketsUnderSla = new(
        "HelpdeskClosedTicketsUnderSla", "Closed tickets under SLA", PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskSlaMetricCourse = new("HelpdeskSlaMetricCourse",
        "SLA metric course", PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskSlaViolations = new("HelpdeskSlaViolations",
        "SLA violations", PredefinedReportTemplateSpace.Helpdesk);

    public static readonly PredefinedReportTemplateFolder HelpdeskTickets = new("HelpdeskTickets", "Tickets",
        PredefinedReportTemplateSpace.Helpdesk);

    /// <summary>
    /// The only folder in the SmartTime space. It shares its code with that space.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder SmartTime = new("SmartTime", "SmartTime",
        PredefinedReportTemplateSpace.SmartTime);

    /// <summary>
    /// The Inventory space holds the five folders from here through InventoryRelations.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder InventoryHardware = new("InventoryHardware", "Hardware",
        PredefinedReportTemplateSpace.Inventory);

    public static readonly PredefinedReportTemplateFolder InventorySoftware = new("InventorySoftware", "Software",
        PredefinedReportTemplateSpace.Inventory);

    public static readonly PredefinedReportTemplateFolder InventorySystemInformation = new(
        "InventorySystemInformation", "System information", PredefinedReportTemplateSpace.Inventory);

    public static readonly PredefinedReportTemplateFolder InventoryAssets = new("InventoryAssets", "Assets",
        PredefinedReportTemplateSpace.Inventory);

    public static readonly PredefinedReportTemplateFolder InventoryRelations = new("InventoryRelations", "Relations",
        PredefinedReportTemplateSpace.Inventory);

    /// <summary>
    /// The only folder in the Alerts space.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder Alerts = new("Alerts", "Alerts",
        PredefinedReportTemplateSpace.Alerts);

    /// <summary>
    /// The Network space holds these three folders.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder NetworkServices = new("NetworkServices", "Services",
        PredefinedReportTemplateSpace.Network);

    public static readonly PredefinedReportTemplateFolder NetworkCounters = new("NetworkCounters", "Counters",
        PredefinedReportTemplateSpace.Network);

    public static readonly PredefinedReportTemplateFolder NetworkOther = new("NetworkOther", "Other",
        PredefinedReportTemplateSpace.Network);

    /// <summary>
    /// The UsersMonitoring space holds the six folders from here through UsersLinkUsage.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder UsersApplications = new("UsersApplications", "Applications",
        PredefinedReportTemplateSpace.UsersMonitoring);

    public static readonly PredefinedReportTemplateFolder UsersWebsites = new("UsersWebsites", "Websites",
        PredefinedReportTemplateSpace.UsersMonitoring);

    public static readonly PredefinedReportTemplateFolder UsersWorkingTime = new("UsersWorkingTime", "Working time",
        PredefinedReportTemplateSpace.UsersMonitoring);

    public static readonly PredefinedReportTemplateFolder UsersConfiguration = new("UsersConfiguration", "Configuration",
        PredefinedReportTemplateSpace.UsersMonitoring);

    public static readonly PredefinedReportTemplateFolder UsersMessages = new("UsersMessages", "Messages",
        PredefinedReportTemplateSpace.UsersMonitoring);

    public static readonly PredefinedReportTemplateFolder UsersLinkUsage = new("UsersLinkUsage", "Link usage",
        PredefinedReportTemplateSpace.UsersMonitoring);

    /// <summary>
    /// DevicesMonitoring and DataGuard each have exactly one folder, with the same code as its
    /// space.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder DevicesMonitoring = new("DevicesMonitoring",
        "Device monitoring", PredefinedReportTemplateSpace.DevicesMonitoring);

    public static readonly PredefinedReportTemplateFolder DataGuard = new("DataGuard", "DataGuard",
        PredefinedReportTemplateSpace.DataGuard);

    /// <summary>
    /// Headers and Footers are the two folders of the HeadersAndFooters space.
    /// </summary>
    public static readonly PredefinedReportTemplateFolder Headers = new("Headers", "Headers",
        PredefinedReportTemplateSpace.HeadersAndFooters);

    public static readonly PredefinedReportTemplateFolder Footers = new("Footers", "Footers",
        PredefinedReportTemplateSpace.HeadersAndFooters);

    /// <summary>
    /// Static fields initialize in textual order, so every folder must be declared above this list.
    /// A folder declared below it would appear here as null. A folder left out of this list cannot
    /// be found by Of or GetByCodes.
    /// </summary>
    public static IReadOnlyList<PredefinedReportTemplateFolder> All = [
        OtherSubReports, HelpdeskClosedTickets, HelpdeskActivity, HelpdeskUnclosedTickets,
        HelpdeskClosedTicketsUnderSla, HelpdeskSlaMetricCourse, HelpdeskSlaViolations, HelpdeskTickets, SmartTime,
        InventoryHardware, InventorySoftware, InventorySystemInformation, InventoryAssets, InventoryRelations, Alerts,
        NetworkServices, NetworkCounters, NetworkOther, UsersApplications, UsersWebsites, UsersWorkingTime,
        UsersConfiguration, UsersMessages, UsersLinkUsage, DevicesMonitoring, DataGuard, Headers, Footers
    ];

    /// <summary>
    /// Matching ignores case, so "helpdesktickets" finds HelpdeskTickets. An unknown or null code
    /// returns null.
    /// </summary>
    public static PredefinedReportTemplateFolder? Of(string code)
    {
        return All.FirstOrDefault(x => x.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Unlike Of, this matching relies on the given sequence's own Contains, which for an array or
    /// list is exact, case-sensitive equality. The results follow the order of All, not the order
    /// of codes. Unknown codes are skipped, duplicates yield one folder, and codes is enumerated
    /// once per catalog entry.
    /// </summary>
    public static IReadOnlyList<PredefinedReportTemplateFolder> GetByCodes(IEnumerable<string> codes)
    {
        return All.Where(x => codes.Contains(x.Code)).ToList();
    }
}
