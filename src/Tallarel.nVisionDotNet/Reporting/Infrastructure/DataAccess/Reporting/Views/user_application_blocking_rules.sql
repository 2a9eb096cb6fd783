create or replace view report.user_application_blocking_rules as select * from public.user_application_blocking_rules;
