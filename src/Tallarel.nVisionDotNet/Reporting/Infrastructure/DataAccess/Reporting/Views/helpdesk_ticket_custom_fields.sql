create or replace view report.helpdesk_ticket_custom_fields as select * from public.helpdesk_ticket_custom_fields;
