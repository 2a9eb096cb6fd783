create or replace view report.smarttime_applications as select * from public.smarttime_applications;
