create or replace view report.helpdesk_ticket_assets as select * from public.helpdesk_ticket_assets;
