create or replace view report.alert_event_logs as select * from public.alert_event_logs;
