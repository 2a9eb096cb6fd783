create or replace view report.helpdesk_ticket_priorities as select * from public.helpdesk_ticket_priorities;
