create or replace view report.device_file_categories as select * from public.device_file_categories;
