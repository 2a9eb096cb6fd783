create or replace view report.departments as select * from interoperability."Departments";
