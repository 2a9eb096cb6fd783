create or replace view report.smarttime_activity_exceptions as select * from public.smarttime_activity_exceptions;
