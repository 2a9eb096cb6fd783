create or replace view report.device_port_statuses as select * from public.device_port_statuses;
