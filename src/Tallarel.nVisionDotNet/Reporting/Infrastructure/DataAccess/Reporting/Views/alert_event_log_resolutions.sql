create or replace view report.alert_event_log_resolutions as select * from public.alert_event_log_resolutions;
