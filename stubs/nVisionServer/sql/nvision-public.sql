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
