create or replace view report.device_service_reads as select * from public.device_service_reads;
