create or replace view report.helpdesk_tickets as select * from public.helpdesk_tickets;
