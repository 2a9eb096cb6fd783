create or replace view report.dataguard_files as select * from public.dataguard_files;
