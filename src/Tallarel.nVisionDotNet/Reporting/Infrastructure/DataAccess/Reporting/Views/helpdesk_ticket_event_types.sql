create or replace view report.helpdesk_ticket_event_types as select * from public.helpdesk_ticket_event_types;
