create or replace view report.user_subordinates as select * from interoperability."UserAllSubordinates";
