create or replace view report.helpdesk_sla_metrics as select * from public.helpdesk_sla_metrics;
