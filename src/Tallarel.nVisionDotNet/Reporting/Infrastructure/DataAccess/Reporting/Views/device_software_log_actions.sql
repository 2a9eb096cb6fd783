create or replace view report.device_software_log_actions as select * from public.device_software_log_actions;
