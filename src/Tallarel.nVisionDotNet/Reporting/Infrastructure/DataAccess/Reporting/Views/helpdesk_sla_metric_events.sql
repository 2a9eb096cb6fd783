create or replace view report.helpdesk_sla_metric_events as select * from public.helpdesk_sla_metric_events;
