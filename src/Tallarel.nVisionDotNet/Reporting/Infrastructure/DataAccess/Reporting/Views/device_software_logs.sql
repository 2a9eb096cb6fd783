create or replace view report.device_software_logs as select * from public.device_software_logs;
