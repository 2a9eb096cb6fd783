create or replace view report.applications as select * from public.applications;
