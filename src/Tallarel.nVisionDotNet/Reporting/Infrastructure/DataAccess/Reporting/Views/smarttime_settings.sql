create or replace view report.smarttime_settings as select * from public.smarttime_settings;
