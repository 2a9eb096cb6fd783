create or replace view report.smarttime_categories as select * from public.smarttime_categories;
