create or replace view report.timeline_application_daily_activities as select * from public.timeline_application_daily_activities;
