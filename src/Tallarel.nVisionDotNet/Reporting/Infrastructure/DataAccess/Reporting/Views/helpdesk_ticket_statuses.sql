create or replace view report.helpdesk_ticket_statuses as select * from public.helpdesk_ticket_statuses;
