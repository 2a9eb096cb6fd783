create or replace view report.device_software_groups as select * from public.device_software_groups;
