create or replace view report.user_groups as select * from interoperability."UserGroups";
