create or replace view report.timeline_application_activities as select * from public.timeline_application_activities;
