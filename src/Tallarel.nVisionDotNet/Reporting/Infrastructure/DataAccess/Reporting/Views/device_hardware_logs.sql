create or replace view report.device_hardware_logs as select * from public.device_hardware_logs;
