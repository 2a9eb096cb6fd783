/*
 * Maps the string names of report views to the license module, if any, that each one belongs to,
 * and answers whether a given set of licensed modules may use a named view. Every view is a static
 * ReportView instance, and All gathers them in declaration order so that Of can look a name up by
 * a linear, case-insensitive search. HasAccess builds on Of. A view with no module, or a name Of
 * cannot find, is granted. Any other view is granted only when modules.HasAnyFlag returns true for
 * that view's module. The lookup table is built once by static initialization, and nothing in this
 * type changes it afterwards.
 */
namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;

using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.nVisionDotNet.Common.Domain.License;

/// <summary>
/// Positional record, so two instances with equal Name and Module compare equal and hash alike even
/// when they are different objects. Of and HasAccess never compare instances, only Name strings. A
/// null Module marks a view usable without any module; a non-null Module holds the one module that
/// HasAccess tests. Name is stored in lower case with underscores and is matched
/// case-insensitively.
/// </summary>
public record ReportView(string Name, NVisionModules? Module)
{
    /// <summary>
    /// The 31 views through UserActiveDirectoryAttributes pass null for Module, so HasAccess
    /// returns true for them whatever modules the caller holds. For example, HasAccess(anyModules,
    /// "Departments") finds Departments through the case-insensitive match and returns true without
    /// calling HasAnyFlag.
    /// </summary>
    public static readonly ReportView Users = new ReportView("users", Module: null);
    public static readonly ReportView DeviceAccounts = new ReportView("device_accounts", Module: null);
    public static readonly ReportView UserAvatars = new ReportView("user_avatars", Module: null);
    public static readonly ReportView UserSubordinates = new ReportView("user_subordinates", Module: null);
    public static readonly ReportView UserHelpdeskRoles = new ReportView("user_helpdesk_roles", Module: null);
    public static readonly ReportView UsersUserGroups = new ReportView("users_user_groups", Module: null);
    public static readonly ReportView UserGroups = new ReportView("user_groups", Module: null);
    public static readonly ReportView UserGroupsUserGroups = new ReportView("user_groups_user_groups", Module: null);
    public static readonly ReportView Departments = new ReportView("departments", Module: null);
    public static readonly ReportView Maps = new ReportView("maps", Module: null);
    public static readonly ReportView MapsDevices = new ReportView("maps_devices", Module: null);
    public static readonly ReportView MapTypes = new ReportView("map_types", Module: null);
    /// <summary>
    /// Devices itself needs no module, while the per-device detail views further down are gated by
    /// CounterControl or NVision.
    /// </summary>
    public static readonly ReportView Devices = new ReportView("devices", Module: null);
    public static readonly ReportView DeviceTypes = new ReportView("device_types", Module: null);
    public static readonly ReportView DeviceImportanceTypes = new ReportView("device_importance_types", Module: null);
    public static readonly ReportView DeviceAddresses = new ReportView("device_addresses", Module: null);
    public static readonly ReportView DeviceAddressStatuses = new ReportView("device_address_statuses", Module: null);
    public static readonly ReportView DeviceStatuses = new ReportView("device_statuses", Module: null);
    public static readonly ReportView Services = new ReportView("services", Module: null);
    public static readonly ReportView Alerts = new ReportView("alerts", Module: null);
    public static readonly ReportView AlertEvents = new ReportView("alert_events", Module: null);
    public static readonly ReportView AlertEventSeverities = new ReportView("alert_event_severities", Module: null);
    public static readonly ReportView AlertEventStatusActions = new ReportView("alert_event_status_actions", Module: null);
    public static readonly ReportView AlertEventLogs = new ReportView("alert_event_logs", Module: null);
    public static readonly ReportView AlertEventLogStatuses = new ReportView("alert_event_log_statuses", Module: null);
    public static readonly ReportView AlertEventLogResolutions = new ReportView("alert_event_log_resolutions", Module: null);
    public static readonly ReportView UserSettings = new ReportView("user_settings", Module: null);
    public static readonly ReportView UserGroupSettings = new ReportView("user_group_settings", Module: null);
    /// <summary>
    /// AtlasUserSettings sits in the module-free group, but the Atlas rule views below require
    /// NVisionModules.Users. Moving a view between groups changes which callers may use it.
    /// </summary>
    public static readonly ReportView AtlasUserSettings = new ReportView("atlas_user_settings", Module: null);
    public static readonly ReportView UserPermissions = new ReportView("user_permissions", Module: null);
    public static readonly ReportView UserActiveDirectoryAttributes = new ReportView("user_active_directory_attributes", Module: null);

    /// <summary>
    /// The 22 views through WebsiteFilteringRules need NVisionModules.Users, and HasAccess grants
    /// them only when modules.HasAnyFlag(NVisionModules.Users) returns true. That module value is
    /// separate from the Users view above, which shares the word but has a null Module.
    /// </summary>
    public static readonly ReportView EmailMessages = new ReportView("email_messages", Module: NVisionModules.Users);
    public static readonly ReportView BandwidthReads = new ReportView("bandwidth_reads", Module: NVisionModules.Users);
    public static readonly ReportView BandwidthProtocols = new ReportView("bandwidth_protocols", Module: NVisionModules.Users);
    public static readonly ReportView BandwidthProtocolGroups = new ReportView("bandwidth_protocol_groups", Module: NVisionModules.Users);
    public static readonly ReportView TimelineApplicationFiles = new ReportView("timeline_application_files", Module: NVisionModules.Users);
    public static readonly ReportView TimelineApplicationGroups = new ReportView("timeline_application_groups", Module: NVisionModules.Users);
    public static readonly ReportView TimelineApplicationFilesApplicationGroups = new ReportView("timeline_application_files_application_groups", Module: NVisionModules.Users);
    public static readonly ReportView TimelineApplicationActivities = new ReportView("timeline_application_activities", Module: NVisionModules.Users);
    public static readonly ReportView TimelineApplicationDailyActivities = new ReportView("timeline_application_daily_activities", Module: NVisionModules.Users);
    public static readonly ReportView TimelineWebsiteActivities = new ReportView("timeline_website_activities", Module: NVisionModules.Users);
    public static readonly ReportView TimelineUserActivities = new ReportView("timeline_user_activities", Module: NVisionModules.Users);
    public static readonly ReportView TimelineUserActivityStatuses = new ReportView("timeline_user_activity_statuses", Module: NVisionModules.Users);
    public static readonly ReportView UserApplicationBlockingRules = new ReportView("user_application_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView UserFileDownloadBlockingRules = new ReportView("user_file_download_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView UserWebsiteFilteringRules = new ReportView("user_website_filtering_rules", Module: NVisionModules.Users);
    public static readonly ReportView UserGroupApplicationBlockingRules = new ReportView("user_group_application_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView UserGroupFileDownloadBlockingRules = new ReportView("user_group_file_download_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView UserGroupWebsiteFilteringRules = new ReportView("user_group_website_filtering_rules", Module: NVisionModules.Users);
    /// <summary>
    /// The Atlas rule views share the Users module with the user and user-group rule views.
    /// AtlasUserSettings, by contrast, needs no module.
    /// </summary>
    public static readonly ReportView AtlasApplicationBlockingRules = new ReportView("atlas_application_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView AtlasWebsiteFilteringRules = new ReportView("atlas_website_filtering_rules", Module: NVisionModules.Users);
    public static readonly ReportView AtlasFileDownloadBlockingRules = new ReportView("atlas_file_download_blocking_rules", Module: NVisionModules.Users);
    public static readonly ReportView WebsiteFilteringRules = new ReportView("website_filtering_rules", Module: NVisionModules.Users);

    /// <summary>
    /// The 12 views through WindowsEvents need NVisionModules.CounterControl. This includes
    /// WindowsEvents, while the other windows_ views below belong to NVisionModules.NVision. The
    /// group an entry is declared with, not its name prefix, decides which module is tested.
    /// </summary>
    public static readonly ReportView DeviceServices = new ReportView("device_services", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceServiceReads = new ReportView("device_service_reads", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceServiceReadStatuses = new ReportView("device_service_read_statuses", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceCounterTypes = new ReportView("device_counter_types", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceCounterUnits = new ReportView("device_counter_units", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceCounters = new ReportView("device_counters", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceCounterReads = new ReportView("device_counter_reads", Module: NVisionModules.CounterControl);
    public static readonly ReportView DeviceCounterReadStatuses = new ReportView("device_counter_read_statuses", Module: NVisionModules.CounterControl);
    public static readonly ReportView DevicePorts = new ReportView("device_ports", Module: NVisionModules.CounterControl);
    public static readonly ReportView DevicePortStatuses = new ReportView("device_port_statuses", Module: NVisionModules.CounterControl);
    public static readonly ReportView DevicePortMappings = new ReportView("device_port_mappings", Module: NVisionModules.CounterControl);
    public static readonly ReportView WindowsEvents = new ReportView("windows_events", Module: NVisionModules.CounterControl);

    /// <summary>
    /// The 37 views through WindowsSmartAttributes need NVisionModules.NVision. Device views are
    /// split across modules: Devices and DeviceTypes need none, DeviceServices and DeviceCounters
    /// need CounterControl, and DeviceFiles and DeviceHardware here need NVision.
    /// </summary>
    public static readonly ReportView DeviceFiles = new ReportView("device_files", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceFileCategories = new ReportView("device_file_categories", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceHardware = new ReportView("device_hardware", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceHardwareGroups = new ReportView("device_hardware_groups", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceHardwareLogs = new ReportView("device_hardware_logs", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceHardwareLogActions = new ReportView("device_hardware_log_actions", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceSoftwareGroups = new ReportView("device_software_groups", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceSoftwareLogActions = new ReportView("device_software_log_actions", Module: NVisionModules.NVision);
    public static readonly ReportView DeviceSoftwareLogs = new ReportView("device_software_logs", Module: NVisionModules.NVision);
    public static readonly ReportView Applications = new ReportView("applications", Module: NVisionModules.NVision);
    public static readonly ReportView ApplicationAuditStatuses = new ReportView("application_audit_statuses", Module: NVisionModules.NVision);
    public static readonly ReportView ApplicationCategories = new ReportView("application_categories", Module: NVisionModules.NVision);
    public static readonly ReportView ApplicationTemplates = new ReportView("application_templates", Module: NVisionModules.NVision);
    public static readonly ReportView ApplicationTypes = new ReportView("application_types", Module: NVisionModules.NVision);
    /// <summary>
    /// The license views are guarded by NVisionModules.NVision, like the asset views. HasAccess
    /// refuses "licenses" to a caller whose modules fail HasAnyFlag for NVision.
    /// </summary>
    public static readonly ReportView Licenses = new ReportView("licenses", Module: NVisionModules.NVision);
    public static readonly ReportView LicensesApplicationTemplates = new ReportView("licenses_application_templates", Module: NVisionModules.NVision);
    public static readonly ReportView LicenseAdditionalFields = new ReportView("license_additional_fields", Module: NVisionModules.NVision);
    public static readonly ReportView LicenseSerialNumbers = new ReportView("license_serial_numbers", Module: NVisionModules.NVision);
    /// <summary>
    /// Assets and its action, status, type and relation views all share NVisionModules.NVision.
    /// HelpdeskTicketAssets, further down, needs Helpdesk rather than NVision.
    /// </summary>
    public static readonly ReportView Assets = new ReportView("assets", Module: NVisionModules.NVision);
    public static readonly ReportView AssetActions = new ReportView("asset_actions", Module: NVisionModules.NVision);
    public static readonly ReportView AssetAdditionalFields = new ReportView("asset_additional_fields", Module: NVisionModules.NVision);
    public static readonly ReportView AssetStatuses = new ReportView("asset_statuses", Module: NVisionModules.NVision);
    public static readonly ReportView AssetTypeFolders = new ReportView("asset_type_folders", Module: NVisionModules.NVision);
    public static readonly ReportView AssetTypes = new ReportView("asset_types", Module: NVisionModules.NVision);
    public static readonly ReportView AssetRelationObjectCategories = new ReportView("asset_relation_object_categories", Module: NVisionModules.NVision);
    public static readonly ReportView AssetRelationTypes = new ReportView("asset_relation_types", Module: NVisionModules.NVision);
    public static readonly ReportView AssetRelations = new ReportView("asset_relations", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsStartupCommands = new ReportView("windows_startup_commands", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsEnvironmentVariables = new ReportView("windows_environment_variables", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsRoutingRuleProtocols = new ReportView("windows_routing_rule_protocols", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsRoutingRuleTypes = new ReportView("windows_routing_rule_types", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsRoutingRules = new ReportView("windows_routing_rules", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsNetworkShareTypes = new ReportView("windows_network_share_types", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsNetworkShares = new ReportView("windows_network_shares", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsSchedulerTaskStatuses = new ReportView("windows_scheduler_task_statuses", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsSchedulerTasks = new ReportView("windows_scheduler_tasks", Module: NVisionModules.NVision);
    public static readonly ReportView WindowsSmartAttributes = new ReportView("windows_smart_attributes", Module: NVisionModules.NVision);

    /// <summary>
    /// The 7 DataGuard views need NVisionModules.DataGuard. Their names begin with "dataguard_"
    /// written as one word, so a lookup of "data_guard_audits" matches nothing. Of then returns
    /// null, and HasAccess returns true instead of testing the DataGuard module.
    /// </summary>
    public static readonly ReportView DataGuardAudits = new ReportView("dataguard_audits", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardAuditActions = new ReportView("dataguard_audit_actions", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardDeviceTypes = new ReportView("dataguard_device_types", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardDevices = new ReportView("dataguard_devices", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardFiles = new ReportView("dataguard_files", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardPaths = new ReportView("dataguard_paths", Module: NVisionModules.DataGuard);
    public static readonly ReportView DataGuardPermissions = new ReportView("dataguard_permissions", Module: NVisionModules.DataGuard);

    /// <summary>
    /// The 17 views through HelpdeskTicketAssets need NVisionModules.Helpdesk. Worked case:
    /// HasAccess(m, "HELPDESK_TICKETS") matches "helpdesk_tickets" ignoring case, Module is
    /// Helpdesk, so the result is m.HasAnyFlag(NVisionModules.Helpdesk).
    /// </summary>
    public static readonly ReportView HelpdeskSlaMetrics = new ReportView("helpdesk_sla_metrics", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskSlaMetricVersions = new ReportView("helpdesk_sla_metric_versions", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskSlaMetricEvents = new ReportView("helpdesk_sla_metric_events", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskSlaMetricEventTypes = new ReportView("helpdesk_sla_metric_event_types", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskSlaMetricTimeResolveTypes = new ReportView("helpdesk_sla_metric_time_resolve_types", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTickets = new ReportView("helpdesk_tickets", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketEvents = new ReportView("helpdesk_ticket_events", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketEventTypes = new ReportView("helpdesk_ticket_event_types", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketCategories = new ReportView("helpdesk_ticket_categories", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketPriorities = new ReportView("helpdesk_ticket_priorities", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketSources = new ReportView("helpdesk_ticket_sources", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketStatuses = new ReportView("helpdesk_ticket_statuses", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketCustomFields = new ReportView("helpdesk_ticket_custom_fields", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskCustomFields = new ReportView("helpdesk_custom_fields", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskCustomFieldTypes = new ReportView("helpdesk_custom_field_types", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskCustomFieldVisibilities = new ReportView("helpdesk_custom_field_visibilities", Module: NVisionModules.Helpdesk);
    public static readonly ReportView HelpdeskTicketAssets = new ReportView("helpdesk_ticket_assets", Module: NVisionModules.Helpdesk);

    /// <summary>
    /// The 12 views through SmartTimeWebsiteActivities need NVisionModules.SmartTime. As with
    /// DataGuard, the prefix is "smarttime_" as one word, so "smart_time_settings" finds no view.
    /// </summary>
    public static readonly ReportView SmartTimeSettings = new ReportView("smarttime_settings", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeApplications = new ReportView("smarttime_applications", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeWebsites = new ReportView("smarttime_websites", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeCategories = new ReportView("smarttime_categories", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeIcons = new ReportView("smarttime_icons", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeProductivityLevels = new ReportView("smarttime_productivity_levels", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeActivityExceptions = new ReportView("smarttime_activity_exceptions", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeApplicationDailyActivities = new ReportView("smarttime_application_daily_activities", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeWebsiteDailyActivities = new ReportView("smarttime_website_daily_activities", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeUserPrivateActivities = new ReportView("smarttime_user_private_activities", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeApplicationActivities = new ReportView("smarttime_application_activities", Module: NVisionModules.SmartTime);
    public static readonly ReportView SmartTimeWebsiteActivities = new ReportView("smarttime_website_activities", Module: NVisionModules.SmartTime);

    /// <summary>
    /// Of searches only this list, so a view declared above but left out of it is invisible: Of
    /// returns null for its name, and HasAccess grants it regardless of its Module. The list must
    /// stay below the instance fields because static initializers run in textual order. Placed
    /// above them, it would capture null entries, and Of would throw a NullReferenceException on
    /// x.Name. Entries follow declaration order, which matters only if two ever share a name.
    /// </summary>
    public static readonly IReadOnlyList<ReportView> All =
        [
            Users, DeviceAccounts, UserAvatars, UserSubordinates, UserHelpdeskRoles, UsersUserGroups, UserGroups, UserGroupsUserGroups, Departments, Maps, MapsDevices, MapTypes, Devices, DeviceTypes, DeviceImportanceTypes, DeviceAddresses, DeviceAddressStatuses, DeviceStatuses, Services, Alerts, AlertEvents, AlertEventSeverities, AlertEventStatusActions, AlertEventLogs, AlertEventLogStatuses, AlertEventLogResolutions, UserSettings, UserGroupSettings, AtlasUserSettings, UserPermissions, UserActiveDirectoryAttributes, EmailMessages, BandwidthReads, BandwidthProtocols, BandwidthProtocolGroups, TimelineApplicationFiles, TimelineApplicationGroups, TimelineApplicationFilesApplicationGroups, TimelineApplicationActivities, TimelineApplicationDailyActivities, TimelineWebsiteActivities, TimelineUserActivities, TimelineUserActivityStatuses, UserApplicationBlockingRules, UserFileDownloadBlockingRules, UserWebsiteFilteringRules, UserGroupApplicationBlockingRules, UserGroupFileDownloadBlockingRules, UserGroupWebsiteFilteringRules, AtlasApplicationBlockingRules, AtlasWebsiteFilteringRules, AtlasFileDownloadBlockingRules, WebsiteFilteringRules, DeviceServices, DeviceServiceReads, DeviceServiceReadStatuses, DeviceCounterTypes, DeviceCounterUnits, DeviceCounters, DeviceCounterReads, DeviceCounterReadStatuses, DevicePorts, DevicePortStatuses, DevicePortMappings, WindowsEvents, DeviceFiles, DeviceFileCategories, DeviceHardware, DeviceHardwareGroups, DeviceHardwareLogs, DeviceHardwareLogActions, DeviceSoftwareGroups, DeviceSoftwareLogActions, DeviceSoftwareLogs, Applications, ApplicationAuditStatuses, ApplicationCategories, ApplicationTemplates, ApplicationTypes, Licenses, LicensesApplicationTemplates, LicenseAdditionalFields, LicenseSerialNumbers, Assets, AssetActions, AssetAdditionalFields, AssetStatuses, AssetTypeFolders, AssetTypes, AssetRelationObjectCategories, AssetRelationTypes, AssetRelations, WindowsStartupCommands, WindowsEnvironmentVariables, WindowsRoutingRuleProtocols, WindowsRoutingRuleTypes, WindowsRoutingRules, WindowsNetworkShareTypes, WindowsNetworkShares, WindowsSchedulerTaskStatuses, WindowsSchedulerTasks, WindowsSmartAttributes, DataGuardAudits, DataGuardAuditActions, DataGuardDeviceTypes, DataGuardDevices, DataGuardFiles, DataGuardPaths, DataGuardPermissions, HelpdeskSlaMetrics, HelpdeskSlaMetricVersions, HelpdeskSlaMetricEvents, HelpdeskSlaMetricEventTypes, HelpdeskSlaMetricTimeResolveTypes, HelpdeskTickets, HelpdeskTicketEvents, HelpdeskTicketEventTypes, HelpdeskTicketCategories, HelpdeskTicketPriorities, HelpdeskTicketSources, HelpdeskTicketStatuses, HelpdeskTicketCustomFields, HelpdeskCustomFields, HelpdeskCustomFieldTypes, HelpdeskCustomFieldVisibilities, HelpdeskTicketAssets, SmartTimeSettings, SmartTimeApplications, SmartTimeWebsites, SmartTimeCategories, SmartTimeIcons, SmartTimeProductivityLevels, SmartTimeActivityExceptions, SmartTimeApplicationDailyActivities, SmartTimeWebsiteDailyActivities, SmartTimeUserPrivateActivities, SmartTimeApplicationActivities, SmartTimeWebsiteActivities
        ];

    /// <summary>
    /// Scans All linearly with an ordinal, case-insensitive comparison and returns the first
    /// matching view, or null. Example: "Device_Counters" equals "device_counters" ignoring case
    /// and yields DeviceCounters, but "device counters" with a space yields null. A null viewName
    /// also yields null, because string.Equals with a null argument returns false for every entry.
    /// Cost grows with the list, and the earlier entry wins if two ever share a name.
    /// </summary>
    public static ReportView? Of(string viewName) => All.FirstOrDefault(x => x.Name.Equals(viewName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Returns true for a view whose Module is null and for any name Of does not recognize,
    /// including null. Otherwise it returns modules.HasAnyFlag(view.Module.Value). The modules
    /// argument is not examined in the first two cases, so module-free views are granted whatever
    /// value modules holds.
    /// </summary>
    public static bool HasAccess(NVisionModules modules, string viewName)
    {
        // Resolves the name through the same case-insensitive lookup as Of, so callers may pass
        // any casing.
        var view = Of(viewName);

        // The null-conditional covers two cases at once: view is null when the name is unknown,
        // and Module is null for module-free views. Both take the early return.
        if (view?.Module == null)
        {
            return true;
        }

        // Reached only when view and its Module are both non-null, so .Value cannot throw here.
        // Each view carries a single module, so the call tests that one module against the
        // caller's set. For BandwidthReads it becomes modules.HasAnyFlag(NVisionModules.Users).
        return modules.HasAnyFlag(view.Module.Value);
    }
}
