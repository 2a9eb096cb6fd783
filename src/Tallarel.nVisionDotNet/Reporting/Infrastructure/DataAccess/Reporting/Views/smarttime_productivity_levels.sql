create or replace view report.smarttime_productivity_levels as select * from public.smarttime_productivity_levels;
