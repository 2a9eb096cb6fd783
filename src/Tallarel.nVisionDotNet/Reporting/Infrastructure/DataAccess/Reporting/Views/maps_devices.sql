create or replace view report.maps_devices as select * from public.maps_devices;
