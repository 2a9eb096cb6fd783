create or replace view report.atlas_website_filtering_rules as select * from public.atlas_website_filtering_rules;
