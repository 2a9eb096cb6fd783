create or replace view report.services as select * from public.services;
