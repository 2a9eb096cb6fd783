create or replace view report.helpdesk_ticket_categories as select * from public.helpdesk_ticket_categories;
