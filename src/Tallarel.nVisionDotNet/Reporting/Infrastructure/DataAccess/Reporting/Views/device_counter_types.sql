create or replace view report.device_counter_types as select * from public.device_counter_types;
