create or replace view report.application_audit_statuses as select * from public.application_audit_statuses;
