create or replace view report.assets as select * from public.assets;
