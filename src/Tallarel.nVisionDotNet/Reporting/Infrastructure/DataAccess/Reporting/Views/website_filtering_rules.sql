create or replace view report.website_filtering_rules as select * from public.website_filtering_rules;
