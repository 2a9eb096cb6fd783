create or replace view report.device_statuses as select * from public.device_statuses;
