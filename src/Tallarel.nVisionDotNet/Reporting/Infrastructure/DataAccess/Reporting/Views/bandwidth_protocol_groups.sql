create or replace view report.bandwidth_protocol_groups as select * from public.bandwidth_protocol_groups;
