create or replace view report.user_file_download_blocking_rules as select * from public.user_file_download_blocking_rules;
