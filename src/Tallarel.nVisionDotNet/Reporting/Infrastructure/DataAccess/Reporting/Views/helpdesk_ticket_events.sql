create or replace view report.helpdesk_ticket_events as select * from public.helpdesk_ticket_events;
