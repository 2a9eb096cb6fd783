create or replace view report.timeline_application_groups as select * from public.timeline_application_groups;
