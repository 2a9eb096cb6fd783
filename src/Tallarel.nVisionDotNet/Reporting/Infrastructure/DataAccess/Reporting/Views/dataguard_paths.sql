create or replace view report.dataguard_paths as select * from public.dataguard_paths;
