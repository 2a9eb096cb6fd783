create or replace view report.windows_startup_commands as select * from public.windows_startup_commands;
