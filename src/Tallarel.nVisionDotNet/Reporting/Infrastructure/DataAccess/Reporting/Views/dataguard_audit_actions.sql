create or replace view report.dataguard_audit_actions as select * from public.dataguard_audit_actions;
