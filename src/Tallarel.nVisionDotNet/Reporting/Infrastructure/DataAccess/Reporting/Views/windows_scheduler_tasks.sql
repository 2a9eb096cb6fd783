create or replace view report.windows_scheduler_tasks as select * from public.windows_scheduler_tasks;
