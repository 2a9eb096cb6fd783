create or replace view report.device_address_statuses as select * from public.device_address_statuses;
