create or replace view report.smarttime_website_activities as select * from public.smarttime_website_activities;
