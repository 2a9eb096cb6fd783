create or replace view report.application_types as select * from public.application_types;
