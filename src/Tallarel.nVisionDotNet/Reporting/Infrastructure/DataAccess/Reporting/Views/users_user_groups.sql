create or replace view report.users_user_groups as select * from interoperability."UserUserGroups";
