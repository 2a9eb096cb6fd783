-- The Helpdesk schema that the migrations InitialCreation to ChatRooms give, with their history rows,
-- for a database with no Helpdesk migration applied; MigrationService runs it in one transaction and
-- UpgradeScript.sql carries it on. The first migrations as they stand build other versions' tables
-- (InitialCreation, ChatRooms, UpdateEmail, AddLocalEmailAddCache and AddActionRun name columns that
-- no later migration knows), so this is the schema that the later migrations and the initial
-- migration tool (Tallarel.Helpdesk.InitialMigration WriteModelContext) continue from: users of the Helpdesk's own, device ids as
-- text, the names before SoftDeleteMultipleMigration renamed them.
CREATE SCHEMA IF NOT EXISTS "helpdesk";
CREATE TABLE "helpdesk"."Users" ("Id" int4 NOT NULL, "UserName" text, "FullName" text, "Email" text, "UserRole" int4 NOT NULL, "Deleted" bool NOT NULL, "Activated" bool NOT NULL, "Enabled" bool NOT NULL, CONSTRAINT "PK_helpdesk.Users" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Categories" ("Id" uuid NOT NULL, "Default" bool NOT NULL, "Name" text, CONSTRAINT "PK_helpdesk.Categories" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Priorities" ("Id" uuid NOT NULL, "Default" bool NOT NULL, "Name" text, "Order" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Priorities" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Departments" ("Id" varchar(128) NOT NULL, "Name" text, CONSTRAINT "PK_helpdesk.Departments" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Articles" ("Id" uuid NOT NULL, "Content" text, "DisplayId" serial NOT NULL, "CreationDate" timestamp NOT NULL, "LastUpdateDate" timestamp NOT NULL, "Status" int4 NOT NULL, "Title" text, "ViewCount" int4 NOT NULL, "Category_Id" uuid NOT NULL, "Cover_Id" uuid, "LastUpdateUser_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Articles" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Files" ("Id" uuid NOT NULL, "Name" text, "Content_Data" bytea, "ContentType" text, "ContentLength" int8 NOT NULL, "Discriminator" varchar(128) NOT NULL, "Article_Id" uuid, "TicketCommentAddedEvent_Id" uuid, "Ticket_Id" uuid, CONSTRAINT "PK_helpdesk.Files" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Thumbnails" ("FileId" uuid NOT NULL, "Width" int4 NOT NULL, "Height" int4 NOT NULL, "Data" bytea, "OriginalFile_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.Thumbnails" PRIMARY KEY ("FileId", "Width", "Height"));
CREATE TABLE "helpdesk"."Tickets" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Description" text, "DisplayId" serial NOT NULL, "FinishDate" timestamp, "LastReadByAssignee" timestamp, "LastReadByRequester" timestamp, "LastUpdateDate" timestamp NOT NULL, "LastUpdateDateForEndUser" timestamp NOT NULL, "StartDate" timestamp, "Status" int4 NOT NULL, "Subject" text, "WorkingTime" int4 NOT NULL, "Assignee_Id" int4, "Category_Id" uuid NOT NULL, "CreatorUser_Id" int4 NOT NULL, "Priority_Id" uuid NOT NULL, "RelatedDeviceId" text, "Requester_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Tickets" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketEvents" ("Id" uuid NOT NULL, "AffectsLastUpdateDateForEndUser" bool NOT NULL, "CreationDate" timestamp NOT NULL, "Type" int4 NOT NULL, "_originType" int4 NOT NULL, "TicketStatusChangedEvent_NewStatus" int4, "TicketStatusChangedEvent_OldStatus" int4, "TicketSubjectChangedEvent_NewSubject" text, "TicketSubjectChangedEvent_OldSubject" text, "TicketWorkingTimeChangedEvent_NewWorkingTime" int4, "TicketWorkingTimeChangedEvent_OldWorkingTime" int4, "TicketCreatedEvent_Subject" text, "TicketCommentAddedEvent_Content" text, "TicketCommentAddedEvent_IsInternal" bool, "TicketMergedWithAnotherEvent_AnotherTicketDisplayId" int4, "TicketMergedWithAnotherEvent_AnotherTicketId" uuid, "TicketMergedWithAnotherEvent_AnotherTicketSubject" text, "TicketMergedWithAnotherEvent_RelatedStatusChangeEventId" uuid, "TicketMergedWithThisEvent_MergedTicketDisplayId" int4, "TicketMergedWithThisEvent_MergedTicketId" uuid, "TicketMergedWithThisEvent_MergedTicketSubject" text, "TicketCreatedAsFollowupEvent_PreviousTicketId" uuid, "TicketCreatedAsFollowupEvent_PreviousTicketSubject" text, "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId" int4, "TicketAssigneeChangedEvent_NewAssigneeId" int4, "TicketAssigneeChangedEvent_OldAssigneeId" int4, "TicketAssigneeChangedEvent_NewAssigneeFullName" text, "TicketAssigneeChangedEvent_OldAssigneeFullName" text, "TicketRequesterChangedEvent_NewRequesterId" int4, "TicketRequesterChangedEvent_OldRequesterId" int4, "TicketRequesterChangedEvent_NewRequesterFullName" text, "TicketRequesterChangedEvent_OldRequesterFullName" text, "TicketCategoryChangedEvent_NewCategoryId" uuid, "TicketCategoryChangedEvent_OldCategoryId" uuid, "TicketCategoryChangedEvent_NewCategoryName" text, "TicketCategoryChangedEvent_OldCategoryName" text, "TicketPriorityChangedEvent_NewPriorityId" uuid, "TicketPriorityChangedEvent_OldPriorityId" uuid, "TicketPriorityChangedEvent_NewPriorityName" text, "TicketPriorityChangedEvent_OldPriorityName" text, "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" text, "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" text, "TicketRelatedDeviceChangedEvent_NewRelatedDeviceName" text, "TicketRelatedDeviceChangedEvent_OldRelatedDeviceName" text, "TicketAutomationActionFailed_ActionId" uuid, "TicketAutomationActionFailed_ActionType" int4, "TicketAutomationActionFailed_AutomationId" uuid, "TicketAutomationActionFailed_AutomationSubject" text, "_automationRunId" uuid, "_ticketAssignmentId" uuid, "Discriminator" varchar(128) NOT NULL, "AutomationRun_Id" uuid, "Ticket_Id" uuid NOT NULL, "UserId" int4, CONSTRAINT "PK_helpdesk.TicketEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CommentArticleLinks" ("ArticleId" uuid NOT NULL, "CommentId" uuid NOT NULL, "ArticleDisplayId" int4 NOT NULL, "ArticleTitle" text, CONSTRAINT "PK_helpdesk.CommentArticleLinks" PRIMARY KEY ("ArticleId", "CommentId"));
CREATE TABLE "helpdesk"."EmailStamps" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "MessageId" text, "Discriminator" varchar(128) NOT NULL, "From_Id" int4, "To_Id" int4, "TicketEvent_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.EmailStamps" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Automations" ("Id" uuid NOT NULL, "AutomationTrigger" int4 NOT NULL, "CreationDate" timestamp NOT NULL, "Description" text, "IsActive" bool NOT NULL, "Quantifier" int4 NOT NULL, "Subject" text, CONSTRAINT "PK_helpdesk.Automations" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."AutomationRuns" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "AutomationId" uuid NOT NULL, "AutomationSubject" text, CONSTRAINT "PK_helpdesk.AutomationRuns" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Conditions" ("Id" uuid NOT NULL, "CategoryChangedCondition_Operator" int4, "CategoryChangedCondition_Argument" uuid, "CategoryCondition_Operator" int4, "CategoryCondition_Argument" uuid, "DescriptionCondition_Operator" int4, "DescriptionCondition_DescriptionsInDB" text, "InternalCommentAddedCondition_Operator" int4, "InternalCommentAddedCondition_Argument" int4, "LastUpdatedCondition_Operator" int4, "LastUpdatedCondition_Argument" int4, "PriorityChangedCondition_Operator" int4, "PriorityChangedCondition_Argument" uuid, "PriorityCondition_Operator" int4, "PriorityCondition_Argument" uuid, "PublicCommentAddedCondition_Operator" int4, "PublicCommentAddedCondition_Argument" int4, "RelatedDeviceChangedCondition_Operator" int4, "RelatedDeviceChangedCondition_Argument" text, "RelatedDeviceCondition_Operator" int4, "RelatedDeviceCondition_Argument" text, "RelatedDeviceDepartmentCondition_Operator" int4, "RelatedDeviceDepartmentCondition_Argument" text, "RequesterChangedCondition_Operator" int4, "RequesterChangedCondition_Argument" int4, "RequesterCondition_Operator" int4, "RequesterCondition_Argument" int4, "StatusChangedCondition_Operator" int4, "StatusChangedCondition_Argument" int4, "SubjectChangedCondition_Operator" int4, "SubjectChangedCondition_SubjectsInDB" text, "SubjectCondition_Operator" int4, "SubjectCondition_SubjectsInDB" text, "UserRoleOnUpdateCondition_Operator" int4, "UserRoleOnUpdateCondition_Argument" int4, "Automation_Id" uuid, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.Conditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Actions" ("Id" uuid NOT NULL, "Subject" text, "ExtendSubject" text, "Content" text, "Subject1" text, "AddressesInDB" text, "TicketStatus" int4, "Automation_Id" uuid, "CategoryId" uuid, "PriorityId" uuid, "RelatedDeviceId" text, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.Actions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ActionRuns" ("Id" uuid NOT NULL, "ActionType" int4 NOT NULL, "Succeeded" bool NOT NULL, "Action_Id" uuid, "TicketEvent_Id" uuid, "AutomationRun_Id" uuid, CONSTRAINT "PK_helpdesk.ActionRuns" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAssignments" ("Id" uuid NOT NULL, "IsActive" bool NOT NULL, "CreationDate" timestamp NOT NULL, "AssignmentCategoryCondition" int4 NOT NULL, "AssignmentDepartmentCondition" int4 NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignments" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAssignmentCategories" ("TicketAssignment_Id" uuid NOT NULL, "Category_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignmentCategories" PRIMARY KEY ("TicketAssignment_Id", "Category_Id"));
CREATE TABLE "helpdesk"."TicketAssignmentDepartments" ("TicketAssignment_Id" uuid NOT NULL, "Department_Id" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignmentDepartments" PRIMARY KEY ("TicketAssignment_Id", "Department_Id"));
CREATE TABLE "helpdesk"."BusEvents" ("Id" serial NOT NULL, "CreationDate" timestamp NOT NULL, "DomainEventPayload" text, "DomainEventType" text, "Handled" bool NOT NULL, "HandleTimestamp" timestamp NOT NULL, "SerializationDuration" interval NOT NULL, CONSTRAINT "PK_helpdesk.BusEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."HandlerEvents" ("Id" serial NOT NULL, "EventId" int4 NOT NULL, "Handled" bool NOT NULL, "HandlerType" text, "DomainEventPayload" text, "DomainEventType" text, "CreationDate" timestamp NOT NULL, "StartTimestamp" timestamp NOT NULL, "HandleTimestamp" timestamp NOT NULL, "DeserializationDuration" interval NOT NULL, "HandlingDuration" interval NOT NULL, "Exception" text, CONSTRAINT "PK_helpdesk.HandlerEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."FavoriteContacts" ("Id" uuid NOT NULL, "FavoriteUser_Id" int4 NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.FavoriteContacts" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."PrivateMessages" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Receiver_Id" int4 NOT NULL, "Sender_Id" int4 NOT NULL, "Content" text, "IsRead" bool NOT NULL, CONSTRAINT "PK_helpdesk.PrivateMessages" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CacheEntries" ("Id" varchar(128) NOT NULL, "Value" text, CONSTRAINT "PK_helpdesk.CacheEntries" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."LocalEmailMessages" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "OutgoingEmail" text, CONSTRAINT "PK_helpdesk.LocalEmailMessages" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Rooms" ("Id" uuid NOT NULL, "Title" text, "Manager_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Rooms" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."RoomEvents" ("Id" uuid NOT NULL, "Type" int4 NOT NULL, "Content" text, "Discriminator" varchar(128) NOT NULL, "Room_Id" uuid NOT NULL, "NewManager_Id" int4, "Sender_Id" int4, "UserAdded_Id" int4, "UserLeft_Id" int4, CONSTRAINT "PK_helpdesk.RoomEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."RoomUsers" ("Room_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RoomUsers" PRIMARY KEY ("Room_Id", "User_Id"));
CREATE TABLE "helpdesk"."__MigrationHistory" ("MigrationId" varchar(150) NOT NULL, "ContextKey" varchar(300) NOT NULL, "Model" bytea NOT NULL, "ProductVersion" varchar(32) NOT NULL, CONSTRAINT "PK_helpdesk.__MigrationHistory" PRIMARY KEY ("MigrationId", "ContextKey"));
CREATE INDEX "Articles_IX_Category_Id" ON "helpdesk"."Articles" ("Category_Id");
CREATE INDEX "Articles_IX_Cover_Id" ON "helpdesk"."Articles" ("Cover_Id");
CREATE INDEX "Articles_IX_LastUpdateUser_Id" ON "helpdesk"."Articles" ("LastUpdateUser_Id");
CREATE INDEX "Files_IX_Article_Id" ON "helpdesk"."Files" ("Article_Id");
CREATE INDEX "Files_IX_TicketCommentAddedEvent_Id" ON "helpdesk"."Files" ("TicketCommentAddedEvent_Id");
CREATE INDEX "Files_IX_Ticket_Id" ON "helpdesk"."Files" ("Ticket_Id");
CREATE INDEX "Thumbnails_IX_OriginalFile_Id" ON "helpdesk"."Thumbnails" ("OriginalFile_Id");
CREATE INDEX "Tickets_IX_Assignee_Id" ON "helpdesk"."Tickets" ("Assignee_Id");
CREATE INDEX "Tickets_IX_Category_Id" ON "helpdesk"."Tickets" ("Category_Id");
CREATE INDEX "Tickets_IX_CreatorUser_Id" ON "helpdesk"."Tickets" ("CreatorUser_Id");
CREATE INDEX "Tickets_IX_Priority_Id" ON "helpdesk"."Tickets" ("Priority_Id");
CREATE INDEX "Tickets_IX_Requester_Id" ON "helpdesk"."Tickets" ("Requester_Id");
CREATE INDEX "TicketEvents_IX_Ticket_Id" ON "helpdesk"."TicketEvents" ("Ticket_Id");
CREATE INDEX "TicketEvents_IX_UserId" ON "helpdesk"."TicketEvents" ("UserId");
CREATE INDEX "TicketEvents_IX_AutomationRun_Id" ON "helpdesk"."TicketEvents" ("AutomationRun_Id");
CREATE INDEX "CommentArticleLinks_IX_CommentId" ON "helpdesk"."CommentArticleLinks" ("CommentId");
CREATE INDEX "EmailStamps_IX_TicketEvent_Id" ON "helpdesk"."EmailStamps" ("TicketEvent_Id");
CREATE INDEX "EmailStamps_IX_From_Id" ON "helpdesk"."EmailStamps" ("From_Id");
CREATE INDEX "EmailStamps_IX_To_Id" ON "helpdesk"."EmailStamps" ("To_Id");
CREATE INDEX "Conditions_IX_Automation_Id" ON "helpdesk"."Conditions" ("Automation_Id");
CREATE INDEX "Actions_IX_Automation_Id" ON "helpdesk"."Actions" ("Automation_Id");
CREATE INDEX "ActionRuns_IX_Action_Id" ON "helpdesk"."ActionRuns" ("Action_Id");
CREATE INDEX "ActionRuns_IX_TicketEvent_Id" ON "helpdesk"."ActionRuns" ("TicketEvent_Id");
CREATE INDEX "ActionRuns_IX_AutomationRun_Id" ON "helpdesk"."ActionRuns" ("AutomationRun_Id");
CREATE INDEX "TicketAssignments_IX_User_Id" ON "helpdesk"."TicketAssignments" ("User_Id");
CREATE INDEX "TicketAssignmentCategories_IX_TicketAssignment_Id" ON "helpdesk"."TicketAssignmentCategories" ("TicketAssignment_Id");
CREATE INDEX "TicketAssignmentCategories_IX_Category_Id" ON "helpdesk"."TicketAssignmentCategories" ("Category_Id");
CREATE INDEX "TicketAssignmentDepartments_IX_TicketAssignment_Id" ON "helpdesk"."TicketAssignmentDepartments" ("TicketAssignment_Id");
CREATE INDEX "TicketAssignmentDepartments_IX_Department_Id" ON "helpdesk"."TicketAssignmentDepartments" ("Department_Id");
CREATE INDEX "FavoriteContacts_IX_FavoriteUser_Id" ON "helpdesk"."FavoriteContacts" ("FavoriteUser_Id");
CREATE INDEX "FavoriteContacts_IX_User_Id" ON "helpdesk"."FavoriteContacts" ("User_Id");
CREATE INDEX "PrivateMessages_IX_Receiver_Id" ON "helpdesk"."PrivateMessages" ("Receiver_Id");
CREATE INDEX "PrivateMessages_IX_Sender_Id" ON "helpdesk"."PrivateMessages" ("Sender_Id");
CREATE INDEX "Rooms_IX_Manager_Id" ON "helpdesk"."Rooms" ("Manager_Id");
CREATE INDEX "RoomEvents_IX_Room_Id" ON "helpdesk"."RoomEvents" ("Room_Id");
CREATE INDEX "RoomEvents_IX_NewManager_Id" ON "helpdesk"."RoomEvents" ("NewManager_Id");
CREATE INDEX "RoomEvents_IX_Sender_Id" ON "helpdesk"."RoomEvents" ("Sender_Id");
CREATE INDEX "RoomEvents_IX_UserAdded_Id" ON "helpdesk"."RoomEvents" ("UserAdded_Id");
CREATE INDEX "RoomEvents_IX_UserLeft_Id" ON "helpdesk"."RoomEvents" ("UserLeft_Id");
CREATE INDEX "RoomUsers_IX_Room_Id" ON "helpdesk"."RoomUsers" ("Room_Id");
CREATE INDEX "RoomUsers_IX_User_Id" ON "helpdesk"."RoomUsers" ("User_Id");
CREATE INDEX "BusEvents_IX_Handled" ON "helpdesk"."BusEvents" ("Handled", "CreationDate");
CREATE INDEX "BusEvents_IX_CreationDate" ON "helpdesk"."BusEvents" ("CreationDate");
CREATE INDEX "BusEvents_IX_HandleTimestamp" ON "helpdesk"."BusEvents" ("HandleTimestamp");
CREATE INDEX "HandlerEvents_IX_Handled" ON "helpdesk"."HandlerEvents" ("Handled", "CreationDate");
CREATE INDEX "HandlerEvents_IX_CreationDate" ON "helpdesk"."HandlerEvents" ("CreationDate");
CREATE INDEX "HandlerEvents_IX_HandleTimestamp" ON "helpdesk"."HandlerEvents" ("HandleTimestamp");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_Cover_Id" FOREIGN KEY ("Cover_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id" FOREIGN KEY ("LastUpdateUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Id" FOREIGN KEY ("Article_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.TicketEvents_TicketCommentAddedEvent" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Thumbnails" ADD CONSTRAINT "FK_helpdesk.Thumbnails_helpdesk.Files_OriginalFile_Id" FOREIGN KEY ("OriginalFile_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id" FOREIGN KEY ("CreatorUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Requester_Id" FOREIGN KEY ("Requester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_UserId" FOREIGN KEY ("UserId") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.AutomationRuns_AutomationRun_" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id");
ALTER TABLE "helpdesk"."CommentArticleLinks" ADD CONSTRAINT "FK_helpdesk.CommentArticleLinks_helpdesk.TicketEvents_CommentId" FOREIGN KEY ("CommentId") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_From_Id" FOREIGN KEY ("From_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_To_Id" FOREIGN KEY ("To_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Conditions" ADD CONSTRAINT "FK_helpdesk.Conditions_helpdesk.Automations_Automation_Id" FOREIGN KEY ("Automation_Id") REFERENCES "helpdesk"."Automations" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Actions" ADD CONSTRAINT "FK_helpdesk.Actions_helpdesk.Automations_Automation_Id" FOREIGN KEY ("Automation_Id") REFERENCES "helpdesk"."Automations" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ActionRuns" ADD CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id" FOREIGN KEY ("Action_Id") REFERENCES "helpdesk"."Actions" ("Id");
ALTER TABLE "helpdesk"."ActionRuns" ADD CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."ActionRuns" ADD CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.AutomationRuns_AutomationRun_Id" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignments" ADD CONSTRAINT "FK_helpdesk.TicketAssignments_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketAssignmentCategories" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentCategories_helpdesk.TicketAssignmen" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentCategories" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentCategories_helpdesk.Categories_Cate" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentDepartments_helpdesk.TicketAssignme" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentDepartments_helpdesk.Departments_De" FOREIGN KEY ("Department_Id") REFERENCES "helpdesk"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."FavoriteContacts" ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id" FOREIGN KEY ("FavoriteUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."FavoriteContacts" ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."PrivateMessages" ADD CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id" FOREIGN KEY ("Receiver_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrivateMessages" ADD CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id" FOREIGN KEY ("Sender_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_helpdesk.Users_Manager_Id" FOREIGN KEY ("Manager_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id" FOREIGN KEY ("NewManager_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id" FOREIGN KEY ("Sender_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id" FOREIGN KEY ("UserAdded_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id" FOREIGN KEY ("UserLeft_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomUsers" ADD CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomUsers" ADD CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
CREATE COLLATION "helpdesk"."Pl" (LOCALE='Polish_Poland');
CREATE COLLATION "helpdesk"."Es" (LOCALE='Spanish_Spain');
CREATE COLLATION "helpdesk"."De" (LOCALE='German_Germany');
CREATE COLLATION "helpdesk"."En" (LOCALE='English_United States');
INSERT INTO "helpdesk"."__MigrationHistory" ("MigrationId", "ContextKey", "Model", "ProductVersion") VALUES
('201512151018119_InitialCreation', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201512151637369_AddContentLengthToFile', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201512160943523_AddPreviousTiketDisplayId', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201512161108177_ConditonTPHMigraton', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201512161300482_RemoveCC', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601111423511_AddHandleTimestampAndIndexesToEventBusEntities', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601130922043_TicketStartDate', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601141346520_AddUserRoleCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601151103172_UpdateEmail', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601190951582_AddCollation', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601211454379_ExtendCommentCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601251500147_RemoveTicketCommentUserRole', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201601291049552_AddLocalEmailAddCache', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201602031448286_AddActionRun', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201602031449469_UpdateActionRunForeignKeys', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201602040815301_ChatRooms', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4');
