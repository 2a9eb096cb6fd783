create or replace view report.windows_network_shares as select * from public.windows_network_shares;
