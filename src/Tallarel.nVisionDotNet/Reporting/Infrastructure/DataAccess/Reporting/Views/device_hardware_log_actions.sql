create or replace view report.device_hardware_log_actions as select * from public.device_hardware_log_actions;
