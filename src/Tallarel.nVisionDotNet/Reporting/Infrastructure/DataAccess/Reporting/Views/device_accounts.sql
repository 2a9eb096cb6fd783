create or replace view report.device_accounts as select * from public.device_accounts;
