create or replace view report.asset_relation_object_categories as select * from public.asset_relation_object_categories;
