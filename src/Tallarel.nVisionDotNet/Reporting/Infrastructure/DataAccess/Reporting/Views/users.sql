create or replace view report.users as select * from interoperability."Users";
