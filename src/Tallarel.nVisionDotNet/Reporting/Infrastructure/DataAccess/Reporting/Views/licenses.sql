create or replace view report.licenses as select * from public.licenses;
