create or replace view report.windows_routing_rule_types as select * from public.windows_routing_rule_types;
