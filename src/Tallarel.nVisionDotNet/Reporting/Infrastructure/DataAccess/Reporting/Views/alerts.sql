create or replace view report.alerts as select * from public.alerts;
