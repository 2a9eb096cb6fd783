create or replace view report.application_templates as select * from public.application_templates;
