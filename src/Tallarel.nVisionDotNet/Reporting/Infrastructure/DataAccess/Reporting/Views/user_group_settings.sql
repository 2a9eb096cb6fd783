create or replace view report.user_group_settings as select * from public.user_group_settings;
