create or replace view report.timeline_user_activity_statuses as select * from public.timeline_user_activity_statuses;
