create or replace view report.asset_relations as select * from public.asset_relations;
