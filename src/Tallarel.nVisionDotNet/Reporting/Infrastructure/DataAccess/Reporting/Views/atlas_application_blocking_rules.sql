create or replace view report.atlas_application_blocking_rules as select * from public.atlas_application_blocking_rules;
