create or replace view report.user_settings as select * from public.user_settings;
