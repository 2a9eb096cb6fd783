create or replace view report.helpdesk_custom_field_types as select * from public.helpdesk_custom_field_types;
