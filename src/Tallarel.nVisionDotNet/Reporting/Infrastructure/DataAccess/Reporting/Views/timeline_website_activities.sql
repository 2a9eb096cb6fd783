create or replace view report.timeline_website_activities as select * from public.timeline_website_activities;
