create or replace view report.application_categories as select * from public.application_categories;
