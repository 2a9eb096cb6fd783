create or replace view report.timeline_application_files as select * from public.timeline_application_files;
