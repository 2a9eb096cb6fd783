create or replace view report.devices as select * from interoperability."Devices";
