create or replace view report.email_messages as select * from public.email_messages;
