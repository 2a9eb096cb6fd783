create or replace view report.alert_events as select * from public.alert_events;
