create or replace view report.map_types as select * from public.map_types;
