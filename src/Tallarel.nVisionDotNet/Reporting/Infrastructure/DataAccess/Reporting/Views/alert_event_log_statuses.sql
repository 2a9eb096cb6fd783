create or replace view report.alert_event_log_statuses as select * from public.alert_event_log_statuses;
