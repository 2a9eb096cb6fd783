create or replace view report.bandwidth_protocols as select * from public.bandwidth_protocols;
