create or replace view report.user_group_website_filtering_rules as select * from public.user_group_website_filtering_rules;
