create or replace view report.asset_actions as select * from public.asset_actions;
