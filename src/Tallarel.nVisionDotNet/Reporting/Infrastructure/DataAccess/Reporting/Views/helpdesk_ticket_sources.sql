create or replace view report.helpdesk_ticket_sources as select * from public.helpdesk_ticket_sources;
