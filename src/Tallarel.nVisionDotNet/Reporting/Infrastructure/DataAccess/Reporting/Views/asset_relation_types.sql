create or replace view report.asset_relation_types as select * from public.asset_relation_types;
