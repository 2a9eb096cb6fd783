create or replace view report.dataguard_permissions as select * from public.dataguard_permissions;
