create or replace view report.windows_scheduler_task_statuses as select * from public.windows_scheduler_task_statuses;
