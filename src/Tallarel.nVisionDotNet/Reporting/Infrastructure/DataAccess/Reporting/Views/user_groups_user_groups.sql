create or replace view report.user_groups_user_groups as select * from interoperability."UserGroupUserGroups";
