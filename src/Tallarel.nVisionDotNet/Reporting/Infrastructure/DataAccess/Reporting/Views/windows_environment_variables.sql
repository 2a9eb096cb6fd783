create or replace view report.windows_environment_variables as select * from public.windows_environment_variables;
