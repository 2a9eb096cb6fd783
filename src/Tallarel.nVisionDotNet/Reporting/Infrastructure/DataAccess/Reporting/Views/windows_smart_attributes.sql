create or replace view report.windows_smart_attributes as select * from public.windows_smart_attributes;
