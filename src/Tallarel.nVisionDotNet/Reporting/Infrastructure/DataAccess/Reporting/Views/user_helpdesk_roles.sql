create or replace view report.user_helpdesk_roles as select * from interoperability."Users";
