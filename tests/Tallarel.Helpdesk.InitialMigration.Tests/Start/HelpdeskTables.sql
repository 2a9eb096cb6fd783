-- The tables of the new Helpdesk schema that 081 WriteModelContext writes, with the columns it
-- names, in schema {0}. The service's own migrations (075) create the full schema; until they run
-- here, the test lays out this part of it.
CREATE SCHEMA {0};
CREATE TABLE {0}."BusEvents" ("Id" uuid PRIMARY KEY);
CREATE TABLE {0}."Priorities" ("Id" uuid PRIMARY KEY, "Name" text, "Default" bool, "Order" int);
CREATE TABLE {0}."Categories" ("Id" uuid PRIMARY KEY, "Name" text, "Default" bool);
CREATE TABLE {0}."Users" ("Id" int PRIMARY KEY, "UserName" text, "Email" text, "FullName" text, "UserRole" int,
  "Enabled" bool, "Activated" bool, "Deleted" bool);
CREATE TABLE {0}."Tickets" ("Id" uuid PRIMARY KEY, "DisplayId" serial, "Status" int, "Category_Id" uuid, "Priority_Id" uuid,
  "CreationDate" timestamp, "StartDate" timestamp, "LastUpdateDate" timestamp, "LastUpdateDateForEndUser" timestamp,
  "FinishDate" timestamp, "Subject" text, "Description" text, "Requester_Id" int, "CreatorUser_Id" int, "Assignee_Id" int,
  "LastReadByRequester" timestamp, "LastReadByAssignee" timestamp, "RelatedDeviceId" text, "WorkingTime" int);
CREATE TABLE {0}."Articles" ("Id" uuid PRIMARY KEY, "DisplayId" serial, "Title" text, "Content" text, "Status" int,
  "Category_Id" uuid, "LastUpdateUser_Id" int, "CreationDate" timestamp, "LastUpdateDate" timestamp, "ViewCount" int, "Cover_Id" uuid);
CREATE TABLE {0}."Files" ("Id" uuid PRIMARY KEY, "Name" text, "Content_Data" bytea, "ContentType" text, "ContentLength" bigint,
  "Discriminator" text, "Article_Id" uuid, "TicketCommentAddedEvent_Id" uuid, "Ticket_Id" uuid);
CREATE TABLE {0}."Thumbnails" ("FileId" uuid PRIMARY KEY, "Width" int, "Height" int, "Data" bytea, "OriginalFile_Id" uuid);
CREATE TABLE {0}."TicketEvents" ("Id" uuid PRIMARY KEY, "CreationDate" timestamp, "Type" int, "UserId" int,
  "AffectsLastUpdateDateForEndUser" bool, "_originType" int, "_automationRunId" uuid, "_ticketAssignmentId" uuid,
  "Discriminator" text, "Ticket_Id" uuid,
  "TicketAssigneeChangedEvent_NewAssigneeId" int, "TicketAssigneeChangedEvent_OldAssigneeId" int,
  "TicketAssigneeChangedEvent_NewAssigneeFullName" text, "TicketAssigneeChangedEvent_OldAssigneeFullName" text,
  "TicketCategoryChangedEvent_NewCategoryId" uuid, "TicketCategoryChangedEvent_OldCategoryId" uuid,
  "TicketCategoryChangedEvent_NewCategoryName" text, "TicketCategoryChangedEvent_OldCategoryName" text,
  "TicketCommentAddedEvent_Content" text, "TicketCommentAddedEvent_IsInternal" bool, "TicketCreatedEvent_Subject" text,
  "TicketPriorityChangedEvent_NewPriorityId" uuid, "TicketPriorityChangedEvent_OldPriorityId" uuid,
  "TicketPriorityChangedEvent_NewPriorityName" text, "TicketPriorityChangedEvent_OldPriorityName" text,
  "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" text, "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" text,
  "TicketRelatedDeviceChangedEvent_NewRelatedDeviceName" text, "TicketRelatedDeviceChangedEvent_OldRelatedDeviceName" text,
  "TicketStatusChangedEvent_NewStatus" int, "TicketStatusChangedEvent_OldStatus" int,
  "TicketSubjectChangedEvent_NewSubject" text, "TicketSubjectChangedEvent_OldSubject" text,
  "TicketWorkingTimeChangedEvent_NewWorkingTime" int, "TicketWorkingTimeChangedEvent_OldWorkingTime" int);
CREATE TABLE {0}."Departments" ("Id" text PRIMARY KEY, "Name" text);
CREATE TABLE {0}."TicketAssignments" ("Id" uuid PRIMARY KEY, "CreationDate" timestamp, "User_Id" int, "IsActive" bool,
  "AssignmentCategoryCondition" int, "AssignmentDepartmentCondition" int);
CREATE TABLE {0}."TicketAssignmentCategories" ("TicketAssignment_Id" uuid, "Category_Id" uuid);
CREATE TABLE {0}."TicketAssignmentDepartments" ("TicketAssignment_Id" uuid, "Department_Id" text);
CREATE TABLE {0}."Automations" ("Id" uuid PRIMARY KEY, "Subject" text, "Description" text, "IsActive" bool,
  "CreationDate" timestamp, "Quantifier" int, "AutomationTrigger" int);
CREATE TABLE {0}."Conditions" ("Id" uuid PRIMARY KEY, "Automation_Id" uuid, "type" text,
  "PublicCommentAddedCondition_Operator" int, "PublicCommentAddedCondition_Argument" int,
  "StatusChangedCondition_Operator" int, "StatusChangedCondition_Argument" int,
  "UserRoleOnUpdateCondition_Operator" int, "UserRoleOnUpdateCondition_Argument" int,
  "InternalCommentAddedCondition_Operator" int, "InternalCommentAddedCondition_Argument" int);
CREATE TABLE {0}."Actions" ("Id" uuid PRIMARY KEY, "Automation_Id" uuid, "type" text, "TicketStatus" int);
CREATE TABLE {0}."FavoriteContacts" ("Id" uuid PRIMARY KEY, "FavoriteUser_Id" int, "User_Id" int);
CREATE TABLE {0}."PrivateMessages" ("Id" uuid PRIMARY KEY, "Content" text, "CreationDate" timestamp, "IsRead" bool,
  "Receiver_Id" int, "Sender_Id" int);
CREATE TABLE {0}."EmailStamps" ("Id" uuid PRIMARY KEY, "MessageId" text, "CreationDate" timestamp, "Discriminator" text,
  "TicketEvent_Id" uuid, "To_Id" int);
