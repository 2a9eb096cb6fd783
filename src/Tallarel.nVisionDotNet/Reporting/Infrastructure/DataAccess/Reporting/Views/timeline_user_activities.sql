create or replace view report.timeline_user_activities as select * from public.timeline_user_activities;
