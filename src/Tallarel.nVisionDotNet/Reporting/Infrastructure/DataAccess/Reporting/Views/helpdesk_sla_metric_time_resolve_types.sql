create or replace view report.helpdesk_sla_metric_time_resolve_types as select * from public.helpdesk_sla_metric_time_resolve_types;
