create or replace view report.license_serial_numbers as select * from public.license_serial_numbers;
