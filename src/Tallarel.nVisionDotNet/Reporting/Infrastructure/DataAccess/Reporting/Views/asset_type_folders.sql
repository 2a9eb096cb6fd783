create or replace view report.asset_type_folders as select * from public.asset_type_folders;
