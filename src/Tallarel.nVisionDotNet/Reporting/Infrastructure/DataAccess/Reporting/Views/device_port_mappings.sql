create or replace view report.device_port_mappings as select * from public.device_port_mappings;
