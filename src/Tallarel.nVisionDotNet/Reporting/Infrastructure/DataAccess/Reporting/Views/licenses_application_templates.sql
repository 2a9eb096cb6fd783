create or replace view report.licenses_application_templates as select * from public.licenses_application_templates;
