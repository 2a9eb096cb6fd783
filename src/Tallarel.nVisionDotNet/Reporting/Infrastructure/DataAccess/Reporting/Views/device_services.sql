create or replace view report.device_services as select * from public.device_services;
