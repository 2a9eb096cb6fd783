create or replace view report.alert_event_status_actions as select * from public.alert_event_status_actions;
