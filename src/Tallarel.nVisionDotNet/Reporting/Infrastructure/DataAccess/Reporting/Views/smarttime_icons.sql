create or replace view report.smarttime_icons as select * from public.smarttime_icons;
