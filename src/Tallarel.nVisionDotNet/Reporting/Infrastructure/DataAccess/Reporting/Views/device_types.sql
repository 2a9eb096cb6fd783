create or replace view report.device_types as select * from public.hosttypes;
