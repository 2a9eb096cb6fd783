create or replace view report.device_counter_units as select * from public.device_counter_units;
