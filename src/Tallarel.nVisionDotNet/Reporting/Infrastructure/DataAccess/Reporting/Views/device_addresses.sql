create or replace view report.device_addresses as select * from public.addresses;
