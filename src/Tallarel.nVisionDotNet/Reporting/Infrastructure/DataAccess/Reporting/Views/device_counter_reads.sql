create or replace view report.device_counter_reads as select * from public.device_counter_reads;
