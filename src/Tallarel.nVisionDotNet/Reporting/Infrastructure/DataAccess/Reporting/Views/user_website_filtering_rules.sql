create or replace view report.user_website_filtering_rules as select * from public.user_website_filtering_rules;
