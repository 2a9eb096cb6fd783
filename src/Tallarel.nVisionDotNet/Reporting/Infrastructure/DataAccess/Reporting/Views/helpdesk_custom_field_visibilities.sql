create or replace view report.helpdesk_custom_field_visibilities as select * from public.helpdesk_custom_field_visibilities;
