create or replace view report.helpdesk_sla_metric_event_types as select * from public.helpdesk_sla_metric_event_types;
