create or replace view report.device_files as select * from public.device_files;
