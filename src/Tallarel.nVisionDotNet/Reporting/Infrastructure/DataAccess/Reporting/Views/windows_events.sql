create or replace view report.windows_events as select * from public.windows_events;
