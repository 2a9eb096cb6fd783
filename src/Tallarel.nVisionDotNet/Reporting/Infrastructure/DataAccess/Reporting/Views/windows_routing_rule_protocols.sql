create or replace view report.windows_routing_rule_protocols as select * from public.windows_routing_rule_protocols;
