create or replace view report.smarttime_application_daily_activities as select * from public.smarttime_application_daily_activities;
