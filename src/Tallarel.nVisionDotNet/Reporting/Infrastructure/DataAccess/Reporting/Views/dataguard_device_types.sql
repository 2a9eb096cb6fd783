create or replace view report.dataguard_device_types as select * from public.dataguard_device_types;
