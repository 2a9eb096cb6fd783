create or replace view report.dataguard_audits as select * from public.dataguard_audits;
