create or replace view report.asset_statuses as select * from public.asset_statuses;
