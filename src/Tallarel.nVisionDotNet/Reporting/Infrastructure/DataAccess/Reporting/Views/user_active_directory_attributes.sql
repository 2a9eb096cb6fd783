create or replace view report.user_active_directory_attributes as select * from public.user_active_directory_attributes;
