create or replace view report.dataguard_devices as select * from public.dataguard_devices;
