create or replace view report.bandwidth_reads as select * from public.bandwidth_reads;
