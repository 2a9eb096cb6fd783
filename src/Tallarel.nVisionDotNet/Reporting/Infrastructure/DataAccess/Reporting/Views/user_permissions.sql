create or replace view report.user_permissions as select * from public.user_permissions;
