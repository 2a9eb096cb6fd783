create or replace view report.maps as select * from public.maps;
