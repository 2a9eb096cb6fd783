-- The old help desk tables of nVision's database, in the shapes Tallarel.Helpdesk.InitialMigration ReadModelContext reads, with a
-- few rows: nVision's users as the stand-in knows them (admin, eve) and an agent it does not hold (fa* items with
-- JSON field values), categories and priorities, two articles (one last edited by a user no longer held), a department (nVision's companies),
-- eve's ticket with the agent's comment carrying an attachment, a status change and an agent
-- change, a chat room of eve and the agent with two messages and a chat friend.
CREATE TABLE fatypes (id int PRIMARY KEY, buildin text);
CREATE TABLE fafields (id int PRIMARY KEY, typeid int, buildin text);
CREATE TABLE faitems (id int PRIMARY KEY, name text, typeid int, "values" text);
INSERT INTO fatypes VALUES (1, '{4056F56B-82E1-4116-824B-C75FDE1AE546}');
INSERT INTO fafields VALUES
  (11, 1, '{63033A14-8B36-4ACF-9824-0CFCFAB15D73}'), (12, 1, '{694347DA-978E-42EE-854F-12CF8F4D803B}'),
  (13, 1, '{A7D5453F-4928-4E0C-A73A-E2EC1700F273}'), (14, 1, '{E51D6B12-0B22-4AF9-B264-4224314E7405}'),
  (15, 1, '{DFF10424-96C9-4AC0-A04B-C13409327216}'), (16, 1, '{76E56592-7A8B-4111-9B02-D262FF701601}'),
  (17, 1, '{F042330D-5BF4-45B6-AFEB-F0A85F9C7992}');
INSERT INTO faitems VALUES
  (1, 'admin', 1, '{"11":{"V":""},"12":{"V":"2"},"13":{"V":"Anna Admin"},"14":{"V":"true"},"15":{"V":"true"},"16":{"V":"admin@example.test"},"17":{"V":"false"}}'),
  (2, 'eve', 1, '{"11":{"V":""},"12":{"V":"0"},"13":{"V":"Eve Enduser"},"14":{"V":"true"},"15":{"V":"true"},"16":{"V":"eve@example.test"},"17":{"V":"false"}}'),
  (5, 'agent', 1, '{"11":{"V":"{\"mapAccessRights\":{\"default\":{\"helpDeskTickets\":false},\"mapList\":{\"0\":{\"companyId\":7,\"helpDeskTickets\":true}}}}"},"12":{"V":"1"},"13":{"V":"Adam Agent"},"14":{"V":"true"},"15":{"V":"true"},"16":{"V":"agent@example.test"},"17":{"V":"false"}}');

CREATE TABLE hddictionary (hddictionaryitemid int PRIMARY KEY, hddictionaryitemtype int, name text);
INSERT INTO hddictionary VALUES (1, 0, 'Printers'), (2, 0, 'printers'), (3, 1, 'Major'), (4, 1, 'Minor');

CREATE TABLE hdarticle (hdarticleid int PRIMARY KEY, articlestatus int, authorhduserid int, categoryid int,
  content text, lastmodificationhduserid int, topic text, version int, visitscount int);
INSERT INTO hdarticle VALUES (5, 1, 5, 1, E'Turn it off\r\nand on', -1, 'Printer FAQ', 1, 12), (6, 1, 5, 1, 'Scan to mail', 9, 'Scanner FAQ', 2, 3);

CREATE TABLE IF NOT EXISTS companies (companyid int PRIMARY KEY, description text, guid text, mapid int, name text, parentcompanyid int);
INSERT INTO companies VALUES (7, '', '{9F5A0C33-2E1B-4A3B-9C0D-1E2F3A4B5C6D}', NULL, 'Accounting', NULL);
CREATE TABLE hdcategoryusers (id int PRIMARY KEY, hddictionaryitemid int, hduserid int);
INSERT INTO hdcategoryusers VALUES (1, 1, 5);

CREATE TABLE hdticket (hdticketid int PRIMARY KEY, categoryid int, dateadded timestamp, datemodified timestamp,
  deleted bool, description text, finish timestamp, messageid text, nodeid int, priorityid int,
  requesterhduserid int, requesterread bool, responsiblehduserid int, responsibleread bool, sendemail bool,
  start timestamp, status int, topic text, worktime int);
INSERT INTO hdticket VALUES (40, 2, '2020-03-01 09:00', '2020-03-02 10:00', false, E'It jams\nagain', NULL,
  '<t40@example.com>', -1, 4, 2, true, 5, false, true, NULL, 5, ' Printer jams ', 30);

CREATE TABLE hdticketactivitylog (hdticketactivitylogid int PRIMARY KEY, activitylogtype int, datetime timestamp,
  hdticketid int, hduserid int, message text, messageid text);
INSERT INTO hdticketactivitylog VALUES
  (100, 3, '2020-03-01 09:05', 40, 1, '{"oldResponsibleRealName":"","newResponsibleHDUserID":5,"newResponsibleRealName":"Adam Agent","oldResponsibleHDUserID":-1}', NULL),
  (101, 4, '2020-03-01 09:59:58', 40, 5, '{"File":"3f1c2b9e-6a7d-4e21-9b0a-5c4d3e2f1a10","Name":"jam.log","ContentType":"text/plain","Size":9}', NULL),
  (102, 0, '2020-03-01 10:00', 40, 5, E'Cleaned the roller.\r\nTry now.', '<c102@example.com>'),
  (103, 1, '2020-03-02 10:00', 40, 5, '{"newStatus":5,"oldStatus":1,"description":"Works","mergeToHdTicketId":0}', NULL);

CREATE TABLE hdattachment (hdattachmentid int PRIMARY KEY, added timestamp, contenttype text, file bytea, filename text,
  hdattachmentname text, hdattachmenttype int, hdticketactivitylogid int, hdticketid int, hduserid int, size bigint);
INSERT INTO hdattachment VALUES (1, '2020-03-01 09:59:58', 'text/plain', convert_to('paper jam', 'UTF8'),
  '3f1c2b9e-6a7d-4e21-9b0a-5c4d3e2f1a10', 'jam.log', 0, 101, 40, 5, 9);

CREATE TABLE hdchatroom (hdchatroomid int PRIMARY KEY, group_ bool, lasthdchatmsgid int);
CREATE TABLE hdchatroommembers (hdchatroommembersid int PRIMARY KEY, firsthdchatmsgid int, hdchatroomid int, hduserid int, lasthdchatmsgid int);
CREATE TABLE hdchatmsg (hdchatmsgid int PRIMARY KEY, datetime timestamp, hdchatroomid int, hduserid int, msg text, specialmsg bool);
CREATE TABLE hdfriend (hduserid int, friendhduserid int);
INSERT INTO hdchatroom VALUES (1, false, 2);
INSERT INTO hdchatroommembers VALUES (1, 1, 1, 5, 2), (2, 1, 1, 2, 1);
INSERT INTO hdchatmsg VALUES (1, '2020-03-01 11:00', 1, 2, 'Hi', false), (2, '2020-03-01 11:01', 1, 5, 'Oops, hello :)', false);
INSERT INTO hdfriend VALUES (2, 5);
