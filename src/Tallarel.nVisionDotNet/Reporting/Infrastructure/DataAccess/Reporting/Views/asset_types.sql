create or replace view report.asset_types as select * from public.asset_types;
