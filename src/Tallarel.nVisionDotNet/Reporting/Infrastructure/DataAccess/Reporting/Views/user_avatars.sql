create or replace view report.user_avatars as select * from interoperability."Users";
