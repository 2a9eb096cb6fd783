create or replace view report.device_service_read_statuses as select * from public.device_service_read_statuses;
