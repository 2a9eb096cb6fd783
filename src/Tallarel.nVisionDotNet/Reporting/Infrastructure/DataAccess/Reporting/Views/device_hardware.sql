create or replace view report.device_hardware as select * from public.hardwareinventory;
