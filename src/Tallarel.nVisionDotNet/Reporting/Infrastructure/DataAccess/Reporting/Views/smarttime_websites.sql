create or replace view report.smarttime_websites as select * from public.smarttime_websites;
