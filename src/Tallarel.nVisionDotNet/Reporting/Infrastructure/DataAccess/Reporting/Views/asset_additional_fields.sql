create or replace view report.asset_additional_fields as select * from public.asset_additional_fields;
