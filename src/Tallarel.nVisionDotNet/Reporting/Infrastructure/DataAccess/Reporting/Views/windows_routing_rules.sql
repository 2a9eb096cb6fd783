create or replace view report.windows_routing_rules as select * from public.windows_routing_rules;
