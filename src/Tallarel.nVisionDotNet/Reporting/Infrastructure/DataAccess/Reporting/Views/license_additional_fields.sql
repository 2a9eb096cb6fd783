create or replace view report.license_additional_fields as select * from public.license_additional_fields;
