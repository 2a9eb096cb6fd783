create or replace view report.device_counters as select * from public.device_counters;
