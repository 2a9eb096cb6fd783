create or replace view report.alert_event_severities as select * from public.alert_event_severities;
