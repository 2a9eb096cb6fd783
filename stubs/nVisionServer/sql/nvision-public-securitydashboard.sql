-- nVision's own public objects that the SecurityDashboard (AdminCenter) module of nVision Web
-- maps or calls (Tallarel.SecurityDashboard.DataContext RdbmsDataContext and its store functions), in plainest form, for the nVision
-- server stand-in. The nVision server owns them: the view_sd_* views are plain tables here, and
-- each sd_* function reads a plain table of rows and applies the filters its arguments name.

create extension if not exists citext;

create table if not exists public.view_sd_devices (
    device_id integer primary key,
    device_name text,
    device_ip text,
    device_type text,
    device_importance text,
    created timestamp without time zone not null default now()
);

create table if not exists public.view_sd_devices_on_maps (
    device_id integer not null,
    map_id integer not null,
    primary key (device_id, map_id)
);

create table if not exists public.view_sd_devices_counters (
    counter_id integer primary key,
    counter_name text,
    device_id integer not null
);

create table if not exists public.view_sd_devices_services (
    service_id integer primary key,
    service_name text,
    device_id integer not null
);

create table if not exists public.view_sd_alerts_generated (
    id integer primary key,
    description text,
    device_id integer not null,
    importance text,
    status text,
    start_time timestamp without time zone not null,
    end_time timestamp without time zone not null
);

create table if not exists public.view_sd_application_groups (
    groupname text primary key
);

create table if not exists public.view_sd_bandwidth_consumers (
    id uuid primary key,
    user_id integer not null,
    device_name text,
    device_ip text,
    internet_in bigint not null default 0,
    internet_out bigint not null default 0,
    lan_in bigint not null default 0,
    lan_out bigint not null default 0
);

create table if not exists public.view_sd_blockade_violations (
    id bigint primary key,
    user_id integer not null,
    user_name text,
    date timestamp without time zone not null,
    time interval not null,
    registrytype integer not null,
    device_name text,
    device_ip text,
    object text
);

create table if not exists public.view_sd_printouts_summary (
    id integer primary key,
    user_id integer not null,
    total_pages integer not null
);

create table if not exists public.view_sd_dg_devices (
    dg_device_id integer primary key,
    dg_device_name text,
    serial_number text,
    dg_device_type text,
    device_id integer not null,
    is_trusted_device boolean not null default false
);

create table if not exists public.view_sd_dg_devices_audit (
    id bigint primary key,
    device_id integer not null,
    dg_device_id integer not null,
    user_id integer,
    action text,
    datetime timestamp without time zone not null,
    date timestamp without time zone not null,
    time interval not null,
    user_originated boolean not null default false
);

create table if not exists public.view_sd_dg_files_audit (
    id bigint primary key,
    device_id integer not null,
    dg_device_id integer not null,
    user_id integer,
    action text,
    datetime timestamp without time zone not null,
    date timestamp without time zone not null,
    time interval not null,
    is_dir boolean not null default false,
    user_originated boolean not null default false
);

-- Rows behind the store functions.

create table if not exists public.sd_hardware_change_rows (
    id integer primary key,
    map_id integer,
    category_id integer not null,
    change text,
    device_name text,
    device_ip text,
    severity text,
    start_time timestamp without time zone not null
);

create table if not exists public.sd_asset_alert_rows (
    id integer primary key,
    map_id integer,
    name text,
    type_name text,
    description text,
    alert_date timestamp without time zone not null
);

create table if not exists public.sd_software_change_rows (
    id integer primary key,
    map_id integer,
    action text not null,
    application text,
    device_name text,
    device_ip text,
    severity text,
    start_time timestamp without time zone not null
);

create table if not exists public.sd_application_usage_rows (
    user_id integer not null,
    application_group citext,
    application_name citext not null,
    process_name citext not null,
    total_time bigint not null
);

-- A null map means every map; the categories are hardware change groups.
create or replace function public.sd_hardware_changes(map_id integer, category_ids integer[])
    returns table("Id" integer, "Change" text, "DeviceName" text, "DeviceIp" text, "Severity" text, "StartTime" timestamp without time zone) as
$$
    select r.id, r.change, r.device_name, r.device_ip, r.severity, r.start_time
    from public.sd_hardware_change_rows r
    where ($1 is null or r.map_id = $1) and r.category_id = any($2);
$$ language sql stable;

create or replace function public.sd_assets_alertsgenerated(map_id integer)
    returns table("Id" integer, "Name" text, "TypeName" text, "Description" text, "AlertDate" timestamp without time zone) as
$$
    select r.id, r.name, r.type_name, r.description, r.alert_date
    from public.sd_asset_alert_rows r
    where $1 is null or r.map_id = $1;
$$ language sql stable;

-- The action is "installed", "uninstalled" or "all".
create or replace function public.sd_software_changes(map_id integer, action_ citext)
    returns table("Id" integer, "Action" text, "Application" text, "DeviceName" text, "DeviceIp" text, "Severity" text, "StartTime" timestamp without time zone) as
$$
    select r.id, r.action, r.application, r.device_name, r.device_ip, r.severity, r.start_time
    from public.sd_software_change_rows r
    where ($1 is null or r.map_id = $1) and ($2 = 'all' or r.action = $2::text);
$$ language sql stable;

-- Usage time summed per application of the given users; an empty group means every group.
create or replace function public.sd_applications_usage_ranking(user_ids integer[], group_type citext, application_group citext)
    returns table("Id" integer, "ApplicationName" citext, "TotalTime" bigint, "UsersCount" bigint) as
$$
    select (row_number() over (order by sum(r.total_time) desc))::integer, r.application_name,
           sum(r.total_time)::bigint, count(distinct r.user_id)
    from public.sd_application_usage_rows r
    where r.user_id = any($1) and (coalesce($3, '') = '' or r.application_group = $3)
    group by r.application_name;
$$ language sql stable;

create or replace function public.sd_processes_usage_ranking(user_ids integer[], group_type citext, application_group citext)
    returns table("Id" integer, "ProcessName" citext, "TotalTime" bigint, "UsersCount" bigint) as
$$
    select (row_number() over (order by sum(r.total_time) desc))::integer, r.process_name,
           sum(r.total_time)::bigint, count(distinct r.user_id)
    from public.sd_application_usage_rows r
    where r.user_id = any($1) and (coalesce($3, '') = '' or r.application_group = $3)
    group by r.process_name;
$$ language sql stable;
