create or replace view report.windows_network_share_types as select * from public.windows_network_share_types;
