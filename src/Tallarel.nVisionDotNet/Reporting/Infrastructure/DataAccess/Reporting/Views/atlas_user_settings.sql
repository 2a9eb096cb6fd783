create or replace view report.atlas_user_settings as select * from public.atlas_user_settings;
