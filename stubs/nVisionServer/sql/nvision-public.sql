-- nVision's own public objects that the nVisionDotNet Web API maps or calls, in plainest form,
-- for the nVision server stand-in (stubs/nVisionServer). The nVision server owns them.

create table if not exists public."addresses" (
    "id" integer,
    "alias" text,
    "counterin_id" integer,
    "counterout_id" integer,
    "deleted" boolean,
    "dnsname" text,
    "dnsresolved" boolean,
    "fdescription" text,
    "host_id" integer,
    "iftableindex" integer,
    "incomingbytessum" bigint,
    "ipaddress" text,
    "isprimary" boolean,
    "lastidentificationtime" timestamp without time zone,
    "macaddresshex" text,
    "network_id" integer,
    "nicbrand" text,
    "operationalstatus" integer,
    "outgoingbytessum" bigint,
    "remoteid" text,
    "snmpmanageable" boolean,
    "speed" bigint,
    "status" integer,
    primary key ("id")
);

create table if not exists public."companies" (
    "companyid" integer,
    "description" text,
    "guid" text,
    "mapid" integer,
    "name" text,
    "parentcompanyid" integer,
    primary key ("companyid")
);

create table if not exists public."hardwareinventory" (
    "hardwareinventoryid" integer,
    "biosreleasedate" text,
    "cdromcount" integer,
    "cdromtype" text,
    "computermodel" text,
    "computermodelserialno" text,
    "computersystemtype" text,
    "detailsxml" bytea,
    "editversion" boolean,
    "floppydrivecount" integer,
    "harddrivesavailablesize" bigint,
    "harddrivescount" integer,
    "harddrivesmaxavailablesize" bigint,
    "harddrivesmaxsize" bigint,
    "harddrivesminavailablesize" bigint,
    "harddrivesminsize" bigint,
    "harddrivesnames" text,
    "harddrivesserialno" text,
    "harddrivessize" bigint,
    "localprinternames" text,
    "localprinterserialno" text,
    "memoryavailable" bigint,
    "memorytotal" bigint,
    "modified" timestamp without time zone,
    "monitorcount" integer,
    "monitorresolution" text,
    "monitorserialno" text,
    "monitortypes" text,
    "motherboardmanufacturer" text,
    "motherboardproduct" text,
    "motherboardserialno" text,
    "networkadaptercount" integer,
    "networkadapternames" text,
    "nodeid" integer,
    "operatingsystemname" text,
    "operatingsystemserialnumber" text,
    "operatingsystemservicepack" text,
    "operatingsystemversion" text,
    "otherhavewifi" boolean,
    "otherismobile" boolean,
    "otherpartitionscount" bigint,
    "otherpartitionstotalfreespace" bigint,
    "otherpartitionstotalsize" bigint,
    "otherpartitionstotalunusedsize" bigint,
    "processorcoreperinstance" integer,
    "processorinstance" integer,
    "processorisht" boolean,
    "processorname" text,
    "processorrate" integer,
    "processorserialno" text,
    "sounddevicesnames" text,
    "systempartitionfreespace" bigint,
    "systempartitionsize" bigint,
    "videocontrollernames" text,
    primary key ("hardwareinventoryid")
);

create table if not exists public."hosts" (
    "id" integer,
    "agentexternalip" text,
    "agentinfo" bytea,
    "agentpostponed" bytea,
    "agentprofile" bytea,
    "companyid" integer,
    "computersid_id" integer,
    "creationtime" timestamp without time zone,
    "credentialsgroup" text,
    "credentialsgroupid" integer,
    "credentialspassword" text,
    "credentialsusername" text,
    "credentialsvmwaregroup" text,
    "credentialsvmwaregroupid" integer,
    "credentialsvmwarepassword" text,
    "credentialsvmwareusername" text,
    "dates" bytea,
    "deleted" boolean,
    "description" text,
    "displayname" text,
    "hostguid" text,
    "hosttype" integer,
    "importance" integer,
    "info1" text,
    "info2" text,
    "inheritalerts" boolean,
    "inventorysoftware" bytea,
    "isrouter" boolean,
    "isserver" boolean,
    "lastalerttime" timestamp without time zone,
    "lastnteventlogentry" timestamp without time zone,
    "miscproperties" bytea,
    "monenablecounters" boolean,
    "monenableservices" boolean,
    "monenablesnmp" boolean,
    "moninterval" integer,
    "monitornteventlog" boolean,
    "monitornteventlogconfigure" text,
    "monitornteventlogfilterid" integer,
    "monitornteventlogfilterraw" bytea,
    "monitornteventloginterval" integer,
    "monitornteventlogreduce" boolean,
    "monitorwindowsservices" boolean,
    "monsavehistory" boolean,
    "name" text,
    "nodeidentification" integer,
    "notes" text,
    "parenthost_id" integer,
    "policyprofileid" integer,
    "remoteid" text,
    "snmpcredentialsgroup" text,
    "snmpcredentialsgroupid" integer,
    "snmpcustomcredentials" bytea,
    "snmpdot1dbaseporttable" bytea,
    "snmpiftable" bytea,
    "snmplocation" text,
    "snmpmanageable" boolean,
    "snmpname" text,
    "snmpportmap" bytea,
    "snmpreadcommunity" text,
    "snmprmonhosttable" bytea,
    "snmpsystem" text,
    "snmpsystemdescription" text,
    "snmpwritecommunity" text,
    "styleicon_id" integer,
    "totaldowntime" timestamp without time zone,
    "totaluptime" timestamp without time zone,
    "totalwarningtime" timestamp without time zone,
    "windowsserviceslist" bytea,
    "wmiinventorylist" bytea,
    "wmiinventorylist_audit" bytea,
    primary key ("id")
);

create table if not exists public."hosttypes" (
    "typeid" integer,
    "icon" bytea,
    "name" text,
    primary key ("typeid")
);

-- Sessions of signed-in users: the stand-in's run writes a row for each session token it hands out.
create table if not exists public."sessions" (
    "token" text primary key,
    "user_id" integer not null
);

create or replace function public.get_session_user_id(session_token text) returns integer
    language sql stable as $$ select "user_id" from public."sessions" where "token" = session_token $$;
-- nVision's user photos by hash, read by the service's UserThumbnail.
create table if not exists public.view_hd_ThumbnailPhoto (thumbnailhash text primary key, thumbnailphoto bytea);

-- Devices a user may see besides the one assigned for remote access.
create table if not exists public."view_user_devices_permissions" (
    "host_id" integer not null,
    "user_id" integer not null
);

-- Results of scripts run on devices, as nVision's log keeps them.
create table if not exists public."view_script_execution_result" (
    "log_id" bigint primary key,
    "result_status" integer not null,
    "output" bytea,
    "error_messages" text,
    "started_at" timestamp not null,
    "completed_at" timestamp
);

-- Fixed asset statuses, types and type folders, which the fixed assets module reads in its schema.
create schema if not exists fixedasset;
create table if not exists fixedasset."view_fa_FAStatuses" (
    "id" integer primary key, "order" integer, "descr" text, "text" text, "color" text, "default" boolean
);
create table if not exists fixedasset."view_fa_FATypeFolders" ("id" integer primary key, "name" text);
create table if not exists fixedasset."view_fa_FATypes" (
    "id" integer primary key, "name" text, "category" integer, "buildin" boolean, "folderid" integer
);

-- Ongoing absences, a view of nVision Web's helpdesk schema that the user queries join.
create schema if not exists helpdesk;
create table if not exists helpdesk."OngoingAbsences" (
    "AbsentUser_Id" integer not null,
    "Absence_Id" uuid not null,
    "AbsenceStartDate" timestamp not null,
    "AbsenceEndDate" timestamp not null,
    "ReplacementUser_Id" integer not null,
    "AccessToAbsentUserTickets" boolean not null
);

-- The nVision tables that the Reporting module's report views (schema report) read, one per view
-- (the users, groups, departments and devices views read the interoperability schema).
create table if not exists public."device_accounts" ("device_id" integer);
create table if not exists public."maps" ("id" integer primary key);
create table if not exists public."maps_devices" ("map_id" integer);
create table if not exists public."map_types" ("id" integer primary key);
create table if not exists public."device_importance_types" ("id" integer primary key);
create table if not exists public."device_address_statuses" ("id" integer primary key);
create table if not exists public."device_statuses" ("id" integer primary key);
create table if not exists public."services" ("id" integer primary key);
create table if not exists public."alerts" ("id" integer primary key);
create table if not exists public."alert_events" ("id" integer primary key);
create table if not exists public."alert_event_severities" ("id" integer primary key);
create table if not exists public."alert_event_status_actions" ("id" integer primary key);
create table if not exists public."alert_event_logs" ("id" integer primary key);
create table if not exists public."alert_event_log_statuses" ("id" integer primary key);
create table if not exists public."alert_event_log_resolutions" ("id" integer primary key);
create table if not exists public."user_settings" ("user_id" integer);
create table if not exists public."user_group_settings" ("user_group_id" integer);
create table if not exists public."atlas_user_settings" ("name" text);
create table if not exists public."user_permissions" ("user_id" integer);
create table if not exists public."user_active_directory_attributes" ("user_id" integer);
create table if not exists public."email_messages" ("id" integer primary key);
create table if not exists public."bandwidth_reads" ("id" integer primary key);
create table if not exists public."bandwidth_protocols" ("id" integer primary key);
create table if not exists public."bandwidth_protocol_groups" ("id" integer primary key);
create table if not exists public."timeline_application_files" ("id" integer primary key);
create table if not exists public."timeline_application_groups" ("id" integer primary key);
create table if not exists public."timeline_application_files_application_groups" ("application_file_id" integer);
create table if not exists public."timeline_application_activities" ("id" integer primary key);
create table if not exists public."timeline_application_daily_activities" ("user_id" integer);
create table if not exists public."timeline_website_activities" ("id" integer primary key);
create table if not exists public."timeline_user_activities" ("id" integer primary key);
create table if not exists public."timeline_user_activity_statuses" ("id" integer primary key);
create table if not exists public."user_application_blocking_rules" ("user_id" integer);
create table if not exists public."user_file_download_blocking_rules" ("user_id" integer);
create table if not exists public."user_website_filtering_rules" ("user_id" integer);
create table if not exists public."user_group_application_blocking_rules" ("user_group_id" integer);
create table if not exists public."user_group_file_download_blocking_rules" ("user_group_id" integer);
create table if not exists public."user_group_website_filtering_rules" ("user_group_id" integer);
create table if not exists public."atlas_application_blocking_rules" ("rule" text);
create table if not exists public."atlas_website_filtering_rules" ("rule" text);
create table if not exists public."atlas_file_download_blocking_rules" ("rule" text);
create table if not exists public."website_filtering_rules" ("id" integer primary key);
create table if not exists public."device_services" ("id" integer primary key);
create table if not exists public."device_service_reads" ("id" integer primary key);
create table if not exists public."device_service_read_statuses" ("id" integer primary key);
create table if not exists public."device_counter_types" ("id" integer primary key);
create table if not exists public."device_counter_units" ("id" integer primary key);
create table if not exists public."device_counters" ("id" integer primary key);
create table if not exists public."device_counter_reads" ("id" integer primary key);
create table if not exists public."device_counter_read_statuses" ("id" integer primary key);
create table if not exists public."device_ports" ("id" integer primary key);
create table if not exists public."device_port_statuses" ("id" integer primary key);
create table if not exists public."device_port_mappings" ("port_id" integer);
create table if not exists public."windows_events" ("id" integer primary key);
create table if not exists public."device_files" ("id" integer primary key);
create table if not exists public."device_file_categories" ("id" integer primary key);
create table if not exists public."device_hardware_groups" ("id" integer primary key);
create table if not exists public."device_hardware_logs" ("id" integer primary key);
create table if not exists public."device_hardware_log_actions" ("id" integer primary key);
create table if not exists public."device_software_groups" ("id" integer primary key);
create table if not exists public."device_software_log_actions" ("id" integer primary key);
create table if not exists public."device_software_logs" ("id" integer primary key);
create table if not exists public."applications" ("id" integer primary key);
create table if not exists public."application_audit_statuses" ("id" integer primary key);
create table if not exists public."application_categories" ("id" integer primary key);
create table if not exists public."application_templates" ("id" integer primary key);
create table if not exists public."application_types" ("id" integer primary key);
create table if not exists public."licenses" ("id" integer primary key);
create table if not exists public."licenses_application_templates" ("license_id" integer);
create table if not exists public."license_additional_fields" ("license_id" integer);
create table if not exists public."license_serial_numbers" ("license_id" integer);
create table if not exists public."assets" ("id" integer primary key);
create table if not exists public."asset_actions" ("id" integer primary key);
create table if not exists public."asset_additional_fields" ("asset_id" integer);
create table if not exists public."asset_statuses" ("id" integer primary key);
create table if not exists public."asset_type_folders" ("id" integer primary key);
create table if not exists public."asset_types" ("id" integer primary key);
create table if not exists public."asset_relation_object_categories" ("id" integer primary key);
create table if not exists public."asset_relation_types" ("id" integer primary key);
create table if not exists public."asset_relations" ("id" integer primary key);
create table if not exists public."windows_startup_commands" ("device_id" integer);
create table if not exists public."windows_environment_variables" ("device_id" integer);
create table if not exists public."windows_routing_rule_protocols" ("id" integer primary key);
create table if not exists public."windows_routing_rule_types" ("id" integer primary key);
create table if not exists public."windows_routing_rules" ("device_id" integer);
create table if not exists public."windows_network_share_types" ("id" integer primary key);
create table if not exists public."windows_network_shares" ("device_id" integer);
create table if not exists public."windows_scheduler_task_statuses" ("id" integer primary key);
create table if not exists public."windows_scheduler_tasks" ("device_id" integer);
create table if not exists public."windows_smart_attributes" ("device_id" integer);
create table if not exists public."dataguard_audits" ("id" integer primary key);
create table if not exists public."dataguard_audit_actions" ("id" integer primary key);
create table if not exists public."dataguard_device_types" ("id" integer primary key);
create table if not exists public."dataguard_devices" ("id" integer primary key);
create table if not exists public."dataguard_files" ("id" integer primary key);
create table if not exists public."dataguard_paths" ("id" integer primary key);
create table if not exists public."dataguard_permissions" ("id" integer primary key);
create table if not exists public."helpdesk_sla_metrics" ("id" integer primary key);
create table if not exists public."helpdesk_sla_metric_versions" ("id" integer primary key);
create table if not exists public."helpdesk_sla_metric_events" ("id" integer primary key);
create table if not exists public."helpdesk_sla_metric_event_types" ("id" integer primary key);
create table if not exists public."helpdesk_sla_metric_time_resolve_types" ("id" integer primary key);
create table if not exists public."helpdesk_tickets" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_events" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_event_types" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_categories" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_priorities" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_sources" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_statuses" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_custom_fields" ("ticket_id" integer);
create table if not exists public."helpdesk_custom_fields" ("id" integer primary key);
create table if not exists public."helpdesk_custom_field_types" ("id" integer primary key);
create table if not exists public."helpdesk_custom_field_visibilities" ("id" integer primary key);
create table if not exists public."helpdesk_ticket_assets" ("ticket_id" integer);
create table if not exists public."smarttime_settings" ("user_id" integer);
create table if not exists public."smarttime_applications" ("id" integer primary key);
create table if not exists public."smarttime_websites" ("id" integer primary key);
create table if not exists public."smarttime_categories" ("id" integer primary key);
create table if not exists public."smarttime_icons" ("id" integer primary key);
create table if not exists public."smarttime_productivity_levels" ("id" integer primary key);
create table if not exists public."smarttime_activity_exceptions" ("id" integer primary key);
create table if not exists public."smarttime_application_daily_activities" ("user_id" integer);
create table if not exists public."smarttime_website_daily_activities" ("user_id" integer);
create table if not exists public."smarttime_user_private_activities" ("id" integer primary key);
create table if not exists public."smarttime_application_activities" ("id" integer primary key);
create table if not exists public."smarttime_website_activities" ("id" integer primary key);
