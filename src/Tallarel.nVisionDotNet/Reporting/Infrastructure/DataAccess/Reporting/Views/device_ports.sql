create or replace view report.device_ports as select * from public.device_ports;
