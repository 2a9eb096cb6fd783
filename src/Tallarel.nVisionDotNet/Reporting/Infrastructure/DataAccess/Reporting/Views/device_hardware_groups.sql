create or replace view report.device_hardware_groups as select * from public.device_hardware_groups;
