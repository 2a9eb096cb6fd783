create or replace view report.device_counter_read_statuses as select * from public.device_counter_read_statuses;
