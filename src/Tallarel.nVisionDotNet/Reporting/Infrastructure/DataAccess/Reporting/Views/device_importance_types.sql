create or replace view report.device_importance_types as select * from public.device_importance_types;
