create or replace view report.helpdesk_custom_fields as select * from public.helpdesk_custom_fields;
