-- nVision's own public tables that the BusinessView (SmartTime) module of nVision Web reads, in
-- plainest form, for the nVision server stand-in: the BusinessView migrations put their data
-- transfer triggers on the timelines and icons, and the trigger functions read the users, files
-- and web addresses. The nVision server owns them.

create table if not exists public.users (
    id integer primary key,
    accounttype integer,
    fitemid integer
);

create table if not exists public.companydictionary (
    companydictionaryid integer primary key,
    name text
);

create table if not exists public.filedictionary (
    filedictionaryid integer primary key,
    companydictionaryid integer,
    name text,
    originalfilename text,
    productname text,
    description text,
    iconhash text
);

create table if not exists public.file (
    fileid integer primary key,
    filedictionaryid integer
);

create table if not exists public.webaddresses (
    id integer primary key,
    address text,
    faviconhash text
);

create table if not exists public.icons (
    iconhash text primary key,
    iconcontenttype text,
    icon bytea
);

create table if not exists public.applicationstimeline (
    uniqueid uuid primary key,
    userid integer,
    exeid integer,
    date date,
    time time without time zone,
    timeend time without time zone,
    length integer,
    count integer,
    title text,
    titles text,
    private boolean
);

create table if not exists public.pagestimeline (
    uniqueid uuid primary key,
    applicationstimelineuniqueid uuid,
    userid integer,
    addressid integer,
    date date,
    time time without time zone,
    timeend time without time zone,
    length integer,
    count integer,
    title text,
    private boolean
);
