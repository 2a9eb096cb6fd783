create or replace view report.atlas_file_download_blocking_rules as select * from public.atlas_file_download_blocking_rules;
