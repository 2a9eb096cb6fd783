create or replace view report.smarttime_user_private_activities as select * from public.smarttime_user_private_activities;
