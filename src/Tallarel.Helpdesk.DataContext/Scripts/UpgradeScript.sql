-- The migrations from ChatRoomEvents to the last one, as SQL, for the schema InitialCreateScript.sql
-- gives (or a database left at ChatRooms) with its rows: users, groups, departments and devices
-- move to the interoperability schema, every table and row on to the current model. Each section
-- is the migration's SQL as its operations and Sql(...) give it on PostgreSQL; where a migration
-- does not run as written (tables of another version, names and columns the model does not have),
-- a comment says what the section holds instead. Migrations added after the last one below are
-- applied by the migrator after this script. MigrationService runs it in one transaction.
CREATE EXTENSION IF NOT EXISTS "uuid-ossp";
-- 201602171331045_ChatRoomEvents
CREATE TABLE "helpdesk"."MessageEventUsers" ("MessageEvent_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.MessageEventUsers" PRIMARY KEY ("MessageEvent_Id", "User_Id"));
CREATE INDEX "MessageEventUsers_IX_MessageEvent_Id" ON "helpdesk"."MessageEventUsers" ("MessageEvent_Id");
CREATE INDEX "MessageEventUsers_IX_User_Id" ON "helpdesk"."MessageEventUsers" ("User_Id");
ALTER TABLE "helpdesk"."RoomEvents" ADD "CreationDate" timestamp NOT NULL DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
ALTER TABLE "helpdesk"."RoomEvents" ADD "Title" text;
ALTER TABLE "helpdesk"."RoomEvents" DROP COLUMN "Type";
ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.RoomEvents_MessageEvent_" FOREIGN KEY ("MessageEvent_Id") REFERENCES "helpdesk"."RoomEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
-- 201603171106339_CategoryLabels
CREATE TABLE "helpdesk"."Labels" ("Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Name" text, CONSTRAINT "PK_helpdesk.Labels" PRIMARY KEY ("Id"));
ALTER TABLE "helpdesk"."Categories" ADD "Label_Id" uuid;
CREATE INDEX "Categories_IX_Label_Id" ON "helpdesk"."Categories" ("Label_Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.Labels_Label_Id" FOREIGN KEY ("Label_Id") REFERENCES "helpdesk"."Labels" ("Id");
-- 201604050851134_ExtendedTicketEventCategoryChanged
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCategoryChangedEvent_NewLabelId" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCategoryChangedEvent_NewLabelName" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCategoryChangedEvent_OldLabelId" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCategoryChangedEvent_OldLabelName" text;
-- 201604070935126_FileStreamingOnPrivateChat
ALTER TABLE "helpdesk"."PrivateMessages" ADD "FileName" text;
ALTER TABLE "helpdesk"."PrivateMessages" ADD "FileSize" int4 DEFAULT 0; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."PrivateMessages" ADD "State" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."PrivateMessages" ADD "Discriminator" varchar(128) NOT NULL DEFAULT 'ConversationMessage';
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "IsRead" TYPE bool USING CAST("IsRead" AS bool);
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "IsRead" DROP NOT NULL;
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "IsRead" DROP DEFAULT;
-- 201604130750222_LastConversations
-- ConversationStatus as the later migrations and the model continue from it; as written with the columns of another version (Id, Interlocutor_Id, LastMessage, LastMessageDateTime, Room_Id, Type, UnreadMessages, User_Id).
CREATE TABLE "helpdesk"."ConversationStatus" ("Id" uuid NOT NULL, "LastEventDate" timestamp NOT NULL, "Discriminator" varchar(128) NOT NULL, "User_Id" int4 NOT NULL, "Interlocutor_Id" int4, "Room_Id" uuid, CONSTRAINT "PK_helpdesk.ConversationStatus" PRIMARY KEY ("Id"));
CREATE INDEX "ConversationStatus_IX_User_Id" ON "helpdesk"."ConversationStatus" ("User_Id");
CREATE INDEX "ConversationStatus_IX_Interlocutor_Id" ON "helpdesk"."ConversationStatus" ("Interlocutor_Id");
CREATE INDEX "ConversationStatus_IX_Room_Id" ON "helpdesk"."ConversationStatus" ("Room_Id");
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id" FOREIGN KEY ("Interlocutor_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id");
-- 201604181157031_RefactoringThumbnails
ALTER TABLE "helpdesk"."Thumbnails" RENAME COLUMN "FileId" TO "Id";
ALTER TABLE "helpdesk"."Thumbnails" DROP CONSTRAINT "PK_helpdesk.Thumbnails";
ALTER TABLE "helpdesk"."Thumbnails" ALTER COLUMN "Id" TYPE uuid USING CAST("Id" AS uuid);
ALTER TABLE "helpdesk"."Thumbnails" ALTER COLUMN "Id" SET NOT NULL;
ALTER TABLE "helpdesk"."Thumbnails" ALTER COLUMN "Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."Thumbnails" ADD CONSTRAINT "PK_helpdesk.Thumbnails" PRIMARY KEY ("Id");
-- 201604200742002_AddingAttachmentToArticle
ALTER TABLE "helpdesk"."Files" RENAME COLUMN "Article_Id" TO "Article_Image_Id";
ALTER TABLE "helpdesk"."Files" ADD "Article_Attachment_Id" uuid;
CREATE INDEX "Files_IX_Article_Attachment_Id" ON "helpdesk"."Files" ("Article_Attachment_Id");
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Attachment_Id" FOREIGN KEY ("Article_Attachment_Id") REFERENCES "helpdesk"."Articles" ("Id");
-- 201604261106067_AddTicketEventTypeIndex
CREATE INDEX "TicketEvents_IX_TYPE" ON "helpdesk"."TicketEvents" ("Type");
-- 201604290824388_UpdateAutomationRunForeignKeys
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "AutomationId" TYPE uuid USING CAST("AutomationId" AS uuid);
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "AutomationId" DROP NOT NULL;
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "AutomationId" DROP DEFAULT;
UPDATE helpdesk."AutomationRuns" SET "AutomationId" = NULL WHERE "AutomationId" NOT IN (SELECT "Id" FROM helpdesk."Automations");
ALTER TABLE helpdesk."AutomationRuns" ADD CONSTRAINT "FK_helpdesk.AutomationRuns_helpdesk.Automations_Id" FOREIGN KEY ("AutomationId") REFERENCES helpdesk."Automations" ("Id") MATCH SIMPLE ON UPDATE NO ACTION ON DELETE SET NULL;
-- 201604290826214_AddSucceededAndFailedActionEventFields
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketAutomationRunEvent_FailedActionEventIdsSerialized" text;

               UPDATE helpdesk."TicketEvents" AS te SET 
                  "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" = 
                  array_to_string(ARRAY(
                    SELECT te2."Id" FROM "helpdesk"."ActionRuns" ar
                    JOIN "helpdesk"."TicketEvents" te2 ON te2."Id" = ar."TicketEvent_Id"
                    WHERE 
                    ar."Succeeded" = TRUE
                    AND te."AutomationRun_Id" = ar."AutomationRun_Id"
                    AND te2."Ticket_Id" = te."Ticket_Id"
                  ), '|'),
                  "TicketAutomationRunEvent_FailedActionEventIdsSerialized" = array_to_string(ARRAY(
                    SELECT te2."Id" FROM "helpdesk"."ActionRuns" ar
                    JOIN "helpdesk"."TicketEvents" te2 ON te2."Id" = ar."TicketEvent_Id"
                    WHERE 
                    ar."Succeeded" = FALSE
                    AND te."AutomationRun_Id" = ar."AutomationRun_Id"
                    AND te2."Ticket_Id" = te."Ticket_Id"
                  ), '|')
                WHERE "Discriminator" = 'TicketAutomationRunEvent'
                AND (
                    "TicketAutomationRunEvent_FailedActionEventIdsSerialized" IS NULL
                    OR "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" IS NULL
                );
-- 201605050820009_AddWatchers
CREATE TABLE "helpdesk"."TicketWatchers" ("Ticket_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.TicketWatchers" PRIMARY KEY ("Ticket_Id", "User_Id"));
CREATE INDEX "TicketWatchers_IX_Ticket_Id" ON "helpdesk"."TicketWatchers" ("Ticket_Id");
CREATE INDEX "TicketWatchers_IX_User_Id" ON "helpdesk"."TicketWatchers" ("User_Id");
ALTER TABLE "helpdesk"."Users" ADD "AddTicketWatcherAction_Id" uuid;
CREATE INDEX "Users_IX_AddTicketWatcherAction_Id" ON "helpdesk"."Users" ("AddTicketWatcherAction_Id");
ALTER TABLE "helpdesk"."Users" ADD CONSTRAINT "FK_helpdesk.Users_helpdesk.Actions_AddTicketWatcherAction_Id" FOREIGN KEY ("AddTicketWatcherAction_Id") REFERENCES "helpdesk"."Actions" ("Id");
ALTER TABLE "helpdesk"."TicketWatchers" ADD CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."TicketWatchers" ADD CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201605051230195_AddTicketSourceCondition
ALTER TABLE "helpdesk"."Conditions" ADD "TicketSourceCondition_Operator" int4;
ALTER TABLE "helpdesk"."Conditions" ADD "TicketSourceCondition_Argument" int4;
-- 201605051541562_FixWatchersMapping
ALTER TABLE "helpdesk"."Users" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Users_helpdesk.Actions_AddTicketWatcherAction_Id";
DROP INDEX IF EXISTS "helpdesk"."Users_IX_AddTicketWatcherAction_Id";
CREATE TABLE "helpdesk"."AddTicketWatcherActionUsers" ("AddTicketWatcherAction_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.AddTicketWatcherActionUsers" PRIMARY KEY ("AddTicketWatcherAction_Id", "User_Id"));
CREATE INDEX "AddTicketWatcherActionUsers_IX_AddTicketWatcherAction_Id" ON "helpdesk"."AddTicketWatcherActionUsers" ("AddTicketWatcherAction_Id");
CREATE INDEX "AddTicketWatcherActionUsers_IX_User_Id" ON "helpdesk"."AddTicketWatcherActionUsers" ("User_Id");
INSERT INTO helpdesk."AddTicketWatcherActionUsers" ("AddTicketWatcherAction_Id", "User_Id") SELECT "AddTicketWatcherAction_Id", "Id" FROM helpdesk."Users" WHERE "AddTicketWatcherAction_Id" IS NOT NULL;
ALTER TABLE "helpdesk"."Users" DROP COLUMN "AddTicketWatcherAction_Id";
ALTER TABLE "helpdesk"."AddTicketWatcherActionUsers" ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Actions_AddTic" FOREIGN KEY ("AddTicketWatcherAction_Id") REFERENCES "helpdesk"."Actions" ("Id");
ALTER TABLE "helpdesk"."AddTicketWatcherActionUsers" ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201605061111105_AddEventGroup
ALTER TABLE "helpdesk"."HandlerEvents" ADD "Group" int4 NOT NULL DEFAULT 0;
CREATE INDEX "HandlerEvents_IX_Group" ON "helpdesk"."HandlerEvents" ("Group");
-- 201605100605000_AddFieldsToLastConversationsAndPrivateMessages
ALTER TABLE "helpdesk"."ConversationStatus" ADD "Title" text;
ALTER TABLE "helpdesk"."ConversationStatus" ADD "MembersSerialized" text;
ALTER TABLE "helpdesk"."PrivateMessages" ADD "FileStreamId" uuid;

            UPDATE "helpdesk"."ConversationStatus" cs 
            SET 
                "MembersSerialized" = (
                SELECT
                    array_to_string(
                           ARRAY(
                            SELECT DISTINCT u."User_Id" FROM "helpdesk"."RoomUsers" u
                            JOIN "helpdesk"."ConversationStatus" s ON u."Room_Id" = s."Room_Id"
                            WHERE s."Room_Id" = cs."Room_Id"
                        )
                    , ','
                    ) AS members
                ),
                "Title" = (SELECT r."Title" FROM "helpdesk"."Rooms" r WHERE r."Id" = cs."Room_Id")
            WHERE 
            cs."Discriminator" = 'RoomConversationStatus' 
                AND cs."Title" IS NULL;

                UPDATE "helpdesk"."ConversationStatus"
                SET
                    "MembersSerialized" = ''
                WHERE 
                    "Discriminator" = 'RoomConversationStatus'
                    AND "MembersSerialized" IS NULL;
-- 201605301053594_AddIsImportedFromActiveDirectoryToUser
ALTER TABLE "helpdesk"."Users" ADD "IsImportedFromActiveDirectory" bool NOT NULL DEFAULT FALSE;
-- 201606060842101_AddCustomFilteringTables
-- Filters as the later migrations and the model continue from it; as written with the columns of another version (AdvancedFilterModel_Comparer, AdvancedFilterModel_MultiSelect, AdvancedFilterModel_SearchParameter, AdvancedFilterModel_Specification, AdvancedFilterModel_TextValue, AdvancedFilterModel_Value, Id).
-- FilterGroups as the later migrations and the model continue from it; as written with the columns of another version (Id, IsOrSuggestion, LogicalOperator, Position, UserCustomFiltering_Id).
-- UserFilters as the later migrations and the model continue from it; as written with the columns of another version (FilterGroup_Id, FilterId, Id, Inverted, LogicalOperator).
-- Views as the later migrations and the model continue from it; as written with the columns of another version (CloseReasonCategory, Color, CustomizedCreationDisplayColumns, Favorite, Id, UserCustomFiltering_Id).
-- ViewConditions as the later migrations and the model continue from it; as written with the columns of another version (CommonFilterTimeSpan, CommonFilterTimeSpanColumnSelector, CreationDisplayUdpated, Grouping, GroupingYOffsetChildTopLevel, Id, LabelIconSelector, RefreshTimePeriods, RegexpPattern_Limit, RegexpPattern_Offset, RegexpPattern_Pattern, ResultLimitModel_LimitNumber, ResultLimitModel_LimitOption, SavingCategoryFk, SortingAttribute, SortingDisplayColumnSorting, SortingOrder, SortingTime, TimeSpanModel_DurationType, TimeSpanModel_MonthFrom, TimeSpanModel_YearFrom, TimeSpanModel_YearTo, View_Id).
CREATE TABLE "helpdesk"."Filters" ("Id" uuid NOT NULL, "CategoryFilter_CategoryId" uuid, "DateFilter_DateFilterType" int4, "StatusFilter_TicketStatus" int4, "Discriminator" varchar(128) NOT NULL, "AssigneeFilter_AssigneeId" int4, "PriorityFilter_PriorityId" uuid, CONSTRAINT "PK_helpdesk.Filters" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."UserCustomFilterings" ("Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserCustomFilterings" PRIMARY KEY ("Id"));
CREATE INDEX "UserCustomFilterings_IX_User_Id" ON "helpdesk"."UserCustomFilterings" ("User_Id");
CREATE TABLE "helpdesk"."FilterGroups" ("Id" uuid NOT NULL, "FilterType" int4 NOT NULL, "Show" bool NOT NULL, "UserCustomFiltering_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.FilterGroups" PRIMARY KEY ("Id"));
CREATE INDEX "FilterGroups_IX_UserCustomFiltering_Id" ON "helpdesk"."FilterGroups" ("UserCustomFiltering_Id");
CREATE TABLE "helpdesk"."UserFilters" ("Id" uuid NOT NULL, "AllowDeactivating" bool NOT NULL, "Order" int4 NOT NULL, "FilterGroup_Id" uuid NOT NULL, "FilterId" uuid NOT NULL, CONSTRAINT "PK_helpdesk.UserFilters" PRIMARY KEY ("Id"));
CREATE INDEX "UserFilters_IX_FilterId" ON "helpdesk"."UserFilters" ("FilterId");
CREATE INDEX "UserFilters_IX_FilterGroup_Id" ON "helpdesk"."UserFilters" ("FilterGroup_Id");
CREATE TABLE "helpdesk"."Views" ("Id" uuid NOT NULL, "Name" text, "Order" int4 NOT NULL, "Show" bool NOT NULL, "ViewType" int4 NOT NULL, "UserCustomFiltering_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.Views" PRIMARY KEY ("Id"));
CREATE INDEX "Views_IX_UserCustomFiltering_Id" ON "helpdesk"."Views" ("UserCustomFiltering_Id");
CREATE TABLE "helpdesk"."ViewConditions" ("Id" uuid NOT NULL, "TicketAssigneeViewCondition_Operator" int4, "TicketCategoryViewCondition_Operator" int4, "TicketCreationDateViewCondition_Argument" timestamp, "TicketCreationDateViewCondition_Operator" int4, "TicketDisplayIdViewCondition_Argument" int4, "TicketDisplayIdViewCondition_Operator" int4, "TicketLastUpdateViewCondition_Argument" timestamp, "TicketLastUpdateViewCondition_Operator" int4, "TicketPriorityViewCondition_Operator" int4, "TicketRelatedDeviceViewCondition_Operator" int4, "TicketRequesterViewCondition_Operator" int4, "TicketStatusViewCondition_Operator" int4, "TicketSubjectViewCondition_CommaSeparatedStrings" text, "TicketSubjectViewCondition_Operator" int4, "Discriminator" varchar(128) NOT NULL, "View_Id" uuid NOT NULL, "TicketRequesterViewCondition_Argument" int4, "TicketRelatedDeviceViewCondition_Argument" text, "TicketPriorityViewCondition_Argument" uuid, "TicketCategoryViewCondition_Argument" uuid, "TicketStatusViewCondition_Argument" int4, "TicketAssigneeViewCondition_Argument" int4, CONSTRAINT "PK_helpdesk.ViewConditions" PRIMARY KEY ("Id"));
CREATE INDEX "ViewConditions_IX_View_Id" ON "helpdesk"."ViewConditions" ("View_Id");
ALTER TABLE "helpdesk"."UserCustomFilterings" ADD CONSTRAINT "FK_helpdesk.UserCustomFilterings_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."FilterGroups" ADD CONSTRAINT "FK_helpdesk.FilterGroups_helpdesk.UserCustomFilterings_UserCust" FOREIGN KEY ("UserCustomFiltering_Id") REFERENCES "helpdesk"."UserCustomFilterings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserFilters" ADD CONSTRAINT "FK_helpdesk.UserFilters_helpdesk.Filters_FilterId" FOREIGN KEY ("FilterId") REFERENCES "helpdesk"."Filters" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserFilters" ADD CONSTRAINT "FK_helpdesk.UserFilters_helpdesk.FilterGroups_FilterGroup_Id" FOREIGN KEY ("FilterGroup_Id") REFERENCES "helpdesk"."FilterGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Views" ADD CONSTRAINT "FK_helpdesk.Views_helpdesk.UserCustomFilterings_UserCustomFilte" FOREIGN KEY ("UserCustomFiltering_Id") REFERENCES "helpdesk"."UserCustomFilterings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Views_View_Id" FOREIGN KEY ("View_Id") REFERENCES "helpdesk"."Views" ("Id") ON DELETE CASCADE;
-- 201606071430589_ClearUserCustomFilterings
DELETE FROM helpdesk."UserCustomFilterings";
-- 201606091121221_RemoveFilterGroupShowColumn
ALTER TABLE "helpdesk"."FilterGroups" DROP COLUMN "Show";
-- 201606150819135_FixAutomationConditionsAndActions
DELETE FROM helpdesk."Conditions" WHERE "Automation_Id" IS NULL;
DELETE FROM helpdesk."Actions" WHERE "Automation_Id" IS NULL;
ALTER TABLE "helpdesk"."ActionRuns" RENAME TO "AutomationActionRuns";
ALTER INDEX IF EXISTS "helpdesk"."PK_helpdesk.ActionRuns" RENAME TO "PK_helpdesk.AutomationActionRuns";
ALTER TABLE "helpdesk"."Actions" RENAME TO "AutomationActions";
ALTER INDEX IF EXISTS "helpdesk"."PK_helpdesk.Actions" RENAME TO "PK_helpdesk.AutomationActions";
ALTER TABLE "helpdesk"."Conditions" RENAME TO "AutomationConditions";
ALTER INDEX IF EXISTS "helpdesk"."PK_helpdesk.Conditions" RENAME TO "PK_helpdesk.AutomationConditions";
-- The indexes keep the names the tables had when they were made (Actions, Conditions, ActionRuns).
DROP INDEX IF EXISTS "helpdesk"."Actions_IX_Automation_Id";
DROP INDEX IF EXISTS "helpdesk"."Conditions_IX_Automation_Id";
DROP INDEX IF EXISTS "helpdesk"."ActionRuns_IX_Action_Id";
ALTER TABLE "helpdesk"."AutomationActionRuns" RENAME COLUMN "Action_Id" TO "AutomationAction_Id";
ALTER TABLE "helpdesk"."AutomationActions" ALTER COLUMN "Automation_Id" TYPE uuid USING CAST("Automation_Id" AS uuid);
ALTER TABLE "helpdesk"."AutomationActions" ALTER COLUMN "Automation_Id" SET NOT NULL;
ALTER TABLE "helpdesk"."AutomationActions" ALTER COLUMN "Automation_Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "Automation_Id" TYPE uuid USING CAST("Automation_Id" AS uuid);
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "Automation_Id" SET NOT NULL;
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "Automation_Id" DROP DEFAULT;
CREATE INDEX "AutomationActions_IX_Automation_Id" ON "helpdesk"."AutomationActions" ("Automation_Id");
CREATE INDEX "AutomationConditions_IX_Automation_Id" ON "helpdesk"."AutomationConditions" ("Automation_Id");
CREATE INDEX "AutomationActionRuns_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionRuns" ("AutomationAction_Id");
-- 201606270940084_RemovedStateFromFileTransferMessages
UPDATE "helpdesk"."PrivateMessages" SET "FileSize" = 0 WHERE "Discriminator" = 'FileTransferMessage' AND "FileSize" IS NULL;
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "FileSize" TYPE int8 USING CAST("FileSize" AS int8);
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "FileSize" DROP NOT NULL; -- a column of one subtype
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "FileSize" DROP DEFAULT;
ALTER TABLE "helpdesk"."PrivateMessages" DROP COLUMN "State";
-- 201608041106058_AddAbsences
-- Absences as the later migrations and the model continue from it; as written with the columns of another version (AbsentUser_Id, AutoReply, Comment, Id, ReplacementUser_Id, Since, State, Until).
CREATE TABLE "helpdesk"."Absences" ("Id" uuid NOT NULL, "Color" text, "EndDate" timestamp NOT NULL, "StartDate" timestamp NOT NULL, "AbsentUser_Id" int4 NOT NULL, "ReplacementUser_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Absences" PRIMARY KEY ("Id"));
CREATE INDEX "Absences_IX_AbsentUser_Id" ON "helpdesk"."Absences" ("AbsentUser_Id");
CREATE INDEX "Absences_IX_ReplacementUser_Id" ON "helpdesk"."Absences" ("ReplacementUser_Id");
ALTER TABLE "helpdesk"."Absences" ADD CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id" FOREIGN KEY ("AbsentUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Absences" ADD CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id" FOREIGN KEY ("ReplacementUser_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201608231041520_SoftDeleteMultipleMigration
-- The deleted categories and priorities it adds name Id, Name and Deleted only: the NOT NULL
-- "Default" and "Order" take false and 0 while it runs.
ALTER TABLE "helpdesk"."Categories" ALTER COLUMN "Default" SET DEFAULT FALSE;
ALTER TABLE "helpdesk"."Priorities" ALTER COLUMN "Default" SET DEFAULT FALSE, ALTER COLUMN "Order" SET DEFAULT 0;
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "UserId" TO "User_Id";
CREATE TABLE "helpdesk"."RoomConversationStatusUsers" ("RoomConversationStatus_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.RoomConversationStatusUsers" PRIMARY KEY ("RoomConversationStatus_Id", "User_Id"));
CREATE INDEX "RoomConversationStatusUsers_IX_RoomConversationStatus_Id" ON "helpdesk"."RoomConversationStatusUsers" ("RoomConversationStatus_Id");
CREATE INDEX "RoomConversationStatusUsers_IX_User_Id" ON "helpdesk"."RoomConversationStatusUsers" ("User_Id");
ALTER TABLE "helpdesk"."ConversationStatus" DROP COLUMN "MembersSerialized";

            DO $$
            DECLARE
              conversations CURSOR FOR SELECT cs."Id", u."User_Id" FROM "helpdesk"."ConversationStatus" cs 
                                        JOIN "helpdesk"."RoomUsers" u ON u."Room_Id" = cs."Room_Id"
                                        WHERE cs."Room_Id" IS NOT NULL;
            BEGIN
              FOR c IN conversations LOOP
                EXECUTE 'INSERT INTO "helpdesk"."RoomConversationStatusUsers"("RoomConversationStatus_Id", "User_Id") VALUES($1, $2)' USING c."Id", c."User_Id";
              END LOOP;
            END $$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND attname IN ('Department_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentDepartments" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentDepartments_IX_Department_Id";
ALTER TABLE "helpdesk"."Departments" DROP CONSTRAINT "PK_helpdesk.Departments";
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" DROP CONSTRAINT "PK_helpdesk.TicketAssignmentDepartments";
ALTER TABLE "helpdesk"."AutomationActions" ALTER COLUMN "RelatedDeviceId" TYPE integer USING (CASE WHEN trim("RelatedDeviceId")~E'^\\d+$' THEN trim("RelatedDeviceId")::integer ELSE NULL END);

            UPDATE "helpdesk"."AutomationConditions" SET "RelatedDeviceDepartmentCondition_Argument" = NULL WHERE "Id" IN (
             SELECT "Id" FROM (
                SELECT 
                  "Id",
                  CASE WHEN "RelatedDeviceDepartmentCondition_Argument"~E'^\\d+$' THEN "RelatedDeviceDepartmentCondition_Argument"::integer ELSE -1 END AS arg
                FROM "helpdesk"."AutomationConditions" WHERE "RelatedDeviceDepartmentCondition_Argument" IS NOT NULL) c
                WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "RelatedDeviceDepartmentCondition_Argument" TYPE integer USING (trim("RelatedDeviceDepartmentCondition_Argument")::integer);

            UPDATE "helpdesk"."AutomationConditions" SET "RelatedDeviceChangedCondition_Argument" = NULL WHERE "Id" IN (
                SELECT "Id" FROM (
                    SELECT 
                      "Id",
                      CASE WHEN "RelatedDeviceChangedCondition_Argument"~E'^\\d+$' THEN "RelatedDeviceChangedCondition_Argument"::integer ELSE -1 END AS arg
                    FROM "helpdesk"."AutomationConditions" WHERE "RelatedDeviceChangedCondition_Argument" IS NOT NULL) c
                    WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "RelatedDeviceChangedCondition_Argument" TYPE integer USING (trim("RelatedDeviceChangedCondition_Argument")::integer);

            UPDATE "helpdesk"."AutomationConditions" SET "RelatedDeviceCondition_Argument" = NULL WHERE "Id" IN (
                SELECT "Id" FROM (
                    SELECT 
                      "Id",
                      CASE WHEN "RelatedDeviceCondition_Argument"~E'^\\d+$' THEN "RelatedDeviceCondition_Argument"::integer ELSE -1 END AS arg
                    FROM "helpdesk"."AutomationConditions" WHERE "RelatedDeviceCondition_Argument" IS NOT NULL) c
                    WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "RelatedDeviceCondition_Argument" TYPE integer USING (trim("RelatedDeviceCondition_Argument")::integer);

            UPDATE "helpdesk"."TicketEvents" SET "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" = NULL WHERE "Id" IN (
                SELECT "Id" FROM (
                    SELECT 
                      "Id",
                      CASE WHEN "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"~E'^\\d+$' THEN "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"::integer ELSE -1 END AS arg
                    FROM "helpdesk"."TicketEvents" WHERE "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" IS NOT NULL) c
                    WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."TicketEvents" ALTER COLUMN "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" TYPE integer USING (trim("TicketRelatedDeviceChangedEvent_NewRelatedDeviceId")::integer);

            UPDATE "helpdesk"."TicketEvents" SET "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" = NULL WHERE "Id" IN (
                SELECT "Id" FROM (
                    SELECT 
                      "Id",
                      CASE WHEN "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"~E'^\\d+$' THEN "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"::integer ELSE -1 END AS arg
                    FROM "helpdesk"."TicketEvents" WHERE "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" IS NOT NULL) c
                    WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."TicketEvents" ALTER COLUMN "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" TYPE integer USING (trim("TicketRelatedDeviceChangedEvent_OldRelatedDeviceId")::integer);

            UPDATE "helpdesk"."Tickets" SET "RelatedDeviceId" = NULL WHERE "Id" IN (
                SELECT "Id" FROM (
                    SELECT 
                      "Id",
                      CASE WHEN "RelatedDeviceId"~E'^\\d+$' THEN "RelatedDeviceId"::integer ELSE -1 END AS arg
                    FROM "helpdesk"."Tickets" WHERE "RelatedDeviceId" IS NOT NULL) c
                    WHERE c.arg = -1
            );
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "RelatedDeviceId" TYPE integer USING (trim("RelatedDeviceId")::integer);
ALTER TABLE "helpdesk"."Departments" ALTER COLUMN "Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."Departments" ALTER COLUMN "Id" SET NOT NULL;
ALTER TABLE "helpdesk"."Departments" ALTER COLUMN "Id" TYPE integer USING (trim("Id")::integer);
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ALTER COLUMN "Department_Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ALTER COLUMN "Department_Id" SET NOT NULL;
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ALTER COLUMN "Department_Id" TYPE integer USING (trim("Department_Id")::integer);
ALTER TABLE "helpdesk"."Departments" ADD CONSTRAINT "PK_helpdesk.Departments" PRIMARY KEY ("Id");
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ADD CONSTRAINT "PK_helpdesk.TicketAssignmentDepartments" PRIMARY KEY ("TicketAssignment_Id", "Department_Id");
CREATE INDEX "TicketAssignmentDepartments_IX_Department_Id" ON "helpdesk"."TicketAssignmentDepartments" ("Department_Id");
ALTER TABLE "helpdesk"."TicketAssignmentDepartments" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentDepartments_helpdesk.Departments_De" FOREIGN KEY ("Department_Id") REFERENCES "helpdesk"."Departments" ("Id") ON DELETE CASCADE;
-- As written with the Guid and Virtual of another version; UsersDataMappedToInteroperabilitySchema copies
-- AgentId and IsVncEnabled from them.
CREATE TABLE "helpdesk"."Devices" ("Id" int4 NOT NULL DEFAULT 0, "Name" text, "Deleted" bool NOT NULL DEFAULT FALSE, "AgentId" uuid, "IsVncEnabled" bool NOT NULL DEFAULT FALSE, "Department_Id" int4, CONSTRAINT "PK_helpdesk.Devices" PRIMARY KEY ("Id"));
CREATE INDEX "Devices_IX_Department_Id" ON "helpdesk"."Devices" ("Department_Id");
ALTER TABLE "helpdesk"."Departments" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."ViewConditions" ALTER COLUMN "TicketRelatedDeviceViewCondition_Argument" TYPE integer USING (CASE WHEN trim("TicketRelatedDeviceViewCondition_Argument")~E'^\\d+$' THEN trim("TicketRelatedDeviceViewCondition_Argument")::integer ELSE NULL END);

            DO $$
            DECLARE devices CURSOR FOR
                SELECT "RelatedDeviceId" as id FROM "helpdesk"."AutomationActions" WHERE "RelatedDeviceId" IS NOT NULL
                UNION
                SELECT "RelatedDeviceId" as id FROM "helpdesk"."Tickets" WHERE "RelatedDeviceId" IS NOT NULL
                UNION
                SELECT "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" as id FROM "helpdesk"."TicketEvents" WHERE "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" IS NOT NULL
                UNION
                SELECT "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" as id FROM "helpdesk"."TicketEvents" WHERE "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" IS NOT NULL
                UNION
                SELECT "RelatedDeviceChangedCondition_Argument" as id FROM "helpdesk"."AutomationConditions" WHERE "RelatedDeviceChangedCondition_Argument" IS NOT NULL
                UNION
                SELECT "TicketRelatedDeviceViewCondition_Argument" FROM "helpdesk"."ViewConditions" WHERE "TicketRelatedDeviceViewCondition_Argument" IS NOT NULL
                UNION
                SELECT "RelatedDeviceCondition_Argument" as id FROM "helpdesk"."AutomationConditions" WHERE "RelatedDeviceCondition_Argument" IS NOT NULL;
            BEGIN
              FOR s IN devices LOOP
                EXECUTE 'INSERT INTO "helpdesk"."Devices"("Id") VALUES($1)' USING s.id::integer;
              END LOOP;
            END $$;
ALTER TABLE "helpdesk"."AutomationActions" RENAME COLUMN "RelatedDeviceId" TO "RelatedDevice_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId" TO "NewRelatedDevice_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId" TO "OldRelatedDevice_Id";
ALTER TABLE "helpdesk"."Tickets" RENAME COLUMN "RelatedDeviceId" TO "RelatedDevice_Id";
CREATE INDEX "AutomationActions_IX_RelatedDevice_Id" ON "helpdesk"."AutomationActions" ("RelatedDevice_Id");
CREATE INDEX "TicketEvents_IX_NewRelatedDevice_Id" ON "helpdesk"."TicketEvents" ("NewRelatedDevice_Id");
CREATE INDEX "TicketEvents_IX_OldRelatedDevice_Id" ON "helpdesk"."TicketEvents" ("OldRelatedDevice_Id");
CREATE INDEX "Tickets_IX_RelatedDevice_Id" ON "helpdesk"."Tickets" ("RelatedDevice_Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id" FOREIGN KEY ("RelatedDevice_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id" FOREIGN KEY ("RelatedDevice_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id" FOREIGN KEY ("NewRelatedDevice_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id" FOREIGN KEY ("OldRelatedDevice_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketRelatedDeviceChangedEvent_NewRelatedDeviceName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketRelatedDeviceChangedEvent_OldRelatedDeviceName";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketAssigneeChangedEvent_NewAssigneeId" TO "NewAssignee_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketAssigneeChangedEvent_OldAssigneeId" TO "OldAssignee_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketRequesterChangedEvent_NewRequesterId" TO "NewRequester_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketRequesterChangedEvent_OldRequesterId" TO "OldRequester_Id";
CREATE INDEX "TicketEvents_IX_NewAssignee_Id" ON "helpdesk"."TicketEvents" ("NewAssignee_Id");
CREATE INDEX "TicketEvents_IX_OldAssignee_Id" ON "helpdesk"."TicketEvents" ("OldAssignee_Id");
CREATE INDEX "TicketEvents_IX_NewRequester_Id" ON "helpdesk"."TicketEvents" ("NewRequester_Id");
CREATE INDEX "TicketEvents_IX_OldRequester_Id" ON "helpdesk"."TicketEvents" ("OldRequester_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id" FOREIGN KEY ("NewAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id" FOREIGN KEY ("OldAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id" FOREIGN KEY ("NewRequester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id" FOREIGN KEY ("OldRequester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketAssigneeChangedEvent_NewAssigneeFullName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketAssigneeChangedEvent_OldAssigneeFullName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketRequesterChangedEvent_NewRequesterFullName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketRequesterChangedEvent_OldRequesterFullName";
ALTER TABLE "helpdesk"."CommentArticleLinks" DROP CONSTRAINT IF EXISTS "CommentId";
ALTER TABLE "helpdesk"."CommentArticleLinks" DROP CONSTRAINT IF EXISTS "ArticleId";
ALTER TABLE "helpdesk"."CommentArticleLinks" RENAME COLUMN "ArticleId" TO "Article_Id";
ALTER TABLE "helpdesk"."CommentArticleLinks" RENAME COLUMN "CommentId" TO "TicketCommentAddedEvent_Id";
ALTER TABLE "helpdesk"."CommentArticleLinks" DROP COLUMN "ArticleDisplayId";
ALTER TABLE "helpdesk"."CommentArticleLinks" DROP COLUMN "ArticleTitle";
ALTER TABLE "helpdesk"."CommentArticleLinks" RENAME TO "TicketCommentAddedEventArticles";
ALTER TABLE "helpdesk"."Articles" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
CREATE INDEX "Articles_IX_DELETED" ON "helpdesk"."Articles" ("Deleted");
ALTER TABLE "helpdesk"."Tickets" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."Files" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
CREATE INDEX "Tickets_IX_Deleted" ON "helpdesk"."Tickets" ("Deleted");
CREATE INDEX "Files_IX_Deleted" ON "helpdesk"."Files" ("Deleted");
ALTER TABLE "helpdesk"."Categories" ADD "Deleted" bool NOT NULL DEFAULT FALSE;

                    INSERT INTO helpdesk."Categories"("Id", "Name", "Deleted")
                    SELECT "Id", "Name", true
                    FROM (
                        SELECT 	te."TicketCategoryChangedEvent_OldCategoryId" AS "Id",
                            te."TicketCategoryChangedEvent_OldCategoryName" AS "Name",
                            row_number() OVER (PARTITION BY te."TicketCategoryChangedEvent_OldCategoryId" ORDER BY te."CreationDate" DESC, te."Id") as order
                        FROM helpdesk."TicketEvents" AS te
                        LEFT OUTER JOIN helpdesk."Categories" AS c 
                            ON te."TicketCategoryChangedEvent_OldCategoryId" = c."Id"
                        WHERE c IS NULL 
                            AND te."TicketCategoryChangedEvent_OldCategoryId" IS NOT NULL
                    ) AS missing_categories
                    WHERE missing_categories.order = 1;

                    INSERT INTO helpdesk."Categories"("Id", "Name", "Deleted")
                    SELECT "Id", "Name", true
                    FROM (
                        SELECT 	te."TicketCategoryChangedEvent_NewCategoryId" AS "Id",
                            te."TicketCategoryChangedEvent_NewCategoryName" AS "Name",
                            row_number() OVER (PARTITION BY te."TicketCategoryChangedEvent_NewCategoryId" ORDER BY te."CreationDate" DESC, te."Id") as order
                        FROM helpdesk."TicketEvents" AS te
                        LEFT OUTER JOIN helpdesk."Categories" AS c 
                            ON te."TicketCategoryChangedEvent_NewCategoryId" = c."Id"
                        WHERE c IS NULL 
                            AND te."TicketCategoryChangedEvent_NewCategoryId" IS NOT NULL
                    ) AS missing_categories
                    WHERE missing_categories.order = 1;
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketCategoryChangedEvent_OldCategoryId" TO "OldCategory_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketCategoryChangedEvent_NewCategoryId" TO "NewCategory_Id";
CREATE INDEX "TicketEvents_IX_NewCategory_Id" ON "helpdesk"."TicketEvents" ("NewCategory_Id");
CREATE INDEX "TicketEvents_IX_OldCategory_Id" ON "helpdesk"."TicketEvents" ("OldCategory_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Categories_NewCategory_Id" FOREIGN KEY ("NewCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Categories_OldCategory_Id" FOREIGN KEY ("OldCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_NewCategoryName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_NewLabelId";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_NewLabelName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_OldCategoryName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_OldLabelId";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCategoryChangedEvent_OldLabelName";
ALTER TABLE "helpdesk"."Priorities" ADD "Deleted" bool NOT NULL DEFAULT FALSE;

                    INSERT INTO helpdesk."Priorities"("Id", "Name", "Deleted")
                    SELECT "Id", "Name", true
                    FROM (
                        SELECT 	te."TicketPriorityChangedEvent_OldPriorityId" AS "Id",
                            te."TicketPriorityChangedEvent_OldPriorityName" AS "Name",
                            row_number() OVER (PARTITION BY te."TicketPriorityChangedEvent_OldPriorityId" ORDER BY te."CreationDate" DESC, te."Id") as order
                        FROM helpdesk."TicketEvents" AS te
                        LEFT OUTER JOIN helpdesk."Priorities" AS c 
                            ON te."TicketPriorityChangedEvent_OldPriorityId" = c."Id"
                        WHERE c IS NULL 
                            AND te."TicketPriorityChangedEvent_OldPriorityId" IS NOT NULL
                    ) AS missing_priorities
                    WHERE missing_priorities.order = 1;

                    INSERT INTO helpdesk."Priorities"("Id", "Name", "Deleted")
                    SELECT "Id", "Name", true
                    FROM (
                        SELECT 	te."TicketPriorityChangedEvent_NewPriorityId" AS "Id",
                            te."TicketPriorityChangedEvent_NewPriorityName" AS "Name",
                            row_number() OVER (PARTITION BY te."TicketPriorityChangedEvent_NewPriorityId" ORDER BY te."CreationDate" DESC, te."Id") as order
                        FROM helpdesk."TicketEvents" AS te
                        LEFT OUTER JOIN helpdesk."Priorities" AS c 
                            ON te."TicketPriorityChangedEvent_NewPriorityId" = c."Id"
                        WHERE c IS NULL 
                            AND te."TicketPriorityChangedEvent_NewPriorityId" IS NOT NULL
                    ) AS missing_priorities
                    WHERE missing_priorities.order = 1;
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketPriorityChangedEvent_NewPriorityId" TO "NewPriority_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketPriorityChangedEvent_OldPriorityId" TO "OldPriority_Id";
CREATE INDEX "TicketEvents_IX_NewPriority_Id" ON "helpdesk"."TicketEvents" ("NewPriority_Id");
CREATE INDEX "TicketEvents_IX_OldPriority_Id" ON "helpdesk"."TicketEvents" ("OldPriority_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Priorities_NewPriority_Id" FOREIGN KEY ("NewPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Priorities_OldPriority_Id" FOREIGN KEY ("OldPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketPriorityChangedEvent_NewPriorityName";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketPriorityChangedEvent_OldPriorityName";
ALTER TABLE "helpdesk"."Automations" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."AutomationActions" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
CREATE INDEX "Automations_IX_DELETED" ON "helpdesk"."Automations" ("Deleted");

                DO $$
                DECLARE
                  ticket_events CURSOR FOR
                    SELECT 
                        te."Id", 
                        te."_automationRunId" AS "AutomationRunId", 
                        ar."AutomationId" AS "AutomationId",
                        te."TicketAutomationActionFailed_ActionId" AS "ActionId",
                        te."TicketAutomationActionFailed_ActionType" AS "ActionType",
                        te."TicketAutomationActionFailed_AutomationSubject" AS "Subject"
                    FROM "helpdesk"."TicketEvents" te 
                    LEFT JOIN "helpdesk"."AutomationRuns" ar ON te."_automationRunId" = ar."Id"
                    WHERE 
                    te."_automationRunId" IS NOT NULL 
                    AND te."TicketAutomationActionFailed_ActionId" IS NOT NULL 
                    AND te."TicketAutomationActionFailed_ActionId" NOT IN (SELECT "Id" FROM "helpdesk"."AutomationActions");
                   action_id UUID;
                   automation_id UUID;
                   priority_id UUID;
                   category_id UUID;
                   device_id INTEGER;
                BEGIN

                  priority_id := uuid_in(md5(random()::text || now()::text)::cstring);
                  category_id := uuid_in(md5(random()::text || now()::text || priority_id)::cstring);

                  -- The placeholders only when there are failed-action events to give them to.
                  IF EXISTS (SELECT 1 FROM "helpdesk"."TicketEvents" te WHERE te."_automationRunId" IS NOT NULL
                    AND te."TicketAutomationActionFailed_ActionId" IS NOT NULL
                    AND te."TicketAutomationActionFailed_ActionId" NOT IN (SELECT "Id" FROM "helpdesk"."AutomationActions")) THEN
                  EXECUTE 'INSERT INTO "helpdesk"."Priorities"("Id", "Name", "Deleted") VALUES($1, $1, TRUE)' USING priority_id;
                  EXECUTE 'INSERT INTO "helpdesk"."Categories"("Id", "Name", "Deleted") VALUES($1, $1, TRUE)' USING category_id;
                  EXECUTE 'INSERT INTO "helpdesk"."Devices"("Id", "Deleted") VALUES(-1, true)';
                  END IF;

                  FOR s IN ticket_events LOOP
                    action_id := uuid_in(md5(random()::text || now()::text)::cstring);
                    automation_id := uuid_in(md5(random()::text || now()::text || action_id)::cstring);

                    IF s."AutomationId" IS NULL THEN
                      EXECUTE 'INSERT INTO "helpdesk"."Automations"("Id", "CreationDate", "Subject", "Description", "IsActive", "Deleted") VALUES ($1, NOW(), $2, $2, false, true)' USING automation_id, s."Subject";
                      EXECUTE 'UPDATE "helpdesk"."AutomationRuns" SET "AutomationId" = $1 WHERE "Id" = $2' USING automation_id, s."AutomationRunId";
                    ELSE
                      automation_id := s."AutomationId";
                    END IF;

                    EXECUTE 'INSERT INTO "helpdesk"."AutomationActions"("Id", "Subject", "Automation_Id", "type", "Deleted", "PriorityId", "CategoryId", "RelatedDevice_Id", "TicketStatus") VALUES($1, $4, $2, $3, true, $5, $6, -1, 0)' USING action_id, automation_id, s."ActionType", s."Subject", priority_id, category_id;
                    EXECUTE 'UPDATE "helpdesk"."TicketEvents" SET "TicketAutomationActionFailed_ActionId" = $1 WHERE "Id" = $2' USING action_id, s."Id";
                  END LOOP;
                END $$;

                DO $$
                DECLARE
                  automation_runs CURSOR FOR
                   SELECT ar."Id", coalesce(ar."AutomationSubject", '[Missed subject]') as "Subject" FROM "helpdesk"."AutomationRuns" ar
                   LEFT JOIN "helpdesk"."TicketEvents" te ON te."_automationRunId" = ar."Id"
                   WHERE ar."AutomationId" IS NULL;
                   automation_id UUID;
                BEGIN
                  FOR ar IN automation_runs LOOP
                    automation_id := uuid_in(md5(random()::text || now()::text)::cstring);

                    EXECUTE 'INSERT INTO "helpdesk"."Automations"("Id", "CreationDate", "Subject", "Description", "IsActive", "Deleted") VALUES ($1, NOW(), $2, $2, false, true)' USING automation_id, ar."Subject";
                    EXECUTE 'UPDATE "helpdesk"."AutomationRuns" SET "AutomationId" = $1 WHERE "Id" = $2' USING automation_id, ar."Id";
                  END LOOP;
                END $$;
                
                INSERT INTO helpdesk."Categories"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."CategoryChangedCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Categories" referenced ON referenced."Id" = ac."CategoryChangedCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."CategoryChangedCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Categories"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."CategoryCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Categories" referenced ON referenced."Id" = ac."CategoryCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."CategoryCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Priorities"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."PriorityChangedCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Priorities" referenced ON referenced."Id" = ac."PriorityChangedCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."PriorityChangedCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Priorities"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."PriorityCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Priorities" referenced ON referenced."Id" = ac."PriorityCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."PriorityCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Devices"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."RelatedDeviceChangedCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Devices" referenced ON referenced."Id" = ac."RelatedDeviceChangedCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."RelatedDeviceChangedCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Devices"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."RelatedDeviceCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Devices" referenced ON referenced."Id" = ac."RelatedDeviceCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."RelatedDeviceCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Departments"("Id", "Name", "Deleted")
                SELECT 
                    DISTINCT ac."RelatedDeviceDepartmentCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Departments" referenced ON referenced."Id" = ac."RelatedDeviceDepartmentCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."RelatedDeviceDepartmentCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Users"("Id", "FullName", "Deleted")
                SELECT 
                    DISTINCT ac."RequesterChangedCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Users" referenced ON referenced."Id" = ac."RequesterChangedCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."RequesterChangedCondition_Argument" IS NOT NULL;
                
                INSERT INTO helpdesk."Users"("Id", "FullName", "Deleted")
                SELECT 
                    DISTINCT ac."RequesterCondition_Argument" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk."AutomationConditions" ac
                LEFT OUTER JOIN helpdesk."Users" referenced ON referenced."Id" = ac."RequesterCondition_Argument"
                WHERE referenced."Id" IS NULL AND ac."RequesterCondition_Argument" IS NOT NULL;
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "Automation_Id" TO "Automation_Conditions_Id";
ALTER TABLE "helpdesk"."AutomationActions" RENAME COLUMN "CategoryId" TO "Category_Id";
ALTER TABLE "helpdesk"."AutomationActions" RENAME COLUMN "PriorityId" TO "Priority_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "CategoryChangedCondition_Argument" TO "CategoryChangedCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "CategoryCondition_Argument" TO "CategoryCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "PriorityChangedCondition_Argument" TO "PriorityChangedCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "PriorityCondition_Argument" TO "PriorityCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "RelatedDeviceChangedCondition_Argument" TO "RelatedDeviceChangedCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "RelatedDeviceCondition_Argument" TO "RelatedDeviceCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "RelatedDeviceDepartmentCondition_Argument" TO "RelatedDeviceDepartmentCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "RequesterChangedCondition_Argument" TO "RequesterChangedCondition_Argument_Id";
ALTER TABLE "helpdesk"."AutomationConditions" RENAME COLUMN "RequesterCondition_Argument" TO "RequesterCondition_Argument_Id";
CREATE INDEX "AutomationActions_IX_Category_Id" ON "helpdesk"."AutomationActions" ("Category_Id");
CREATE INDEX "AutomationActions_IX_Priority_Id" ON "helpdesk"."AutomationActions" ("Priority_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id" ON "helpdesk"."AutomationConditions" ("CategoryChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id1" ON "helpdesk"."AutomationConditions" ("CategoryCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id2" ON "helpdesk"."AutomationConditions" ("PriorityChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id3" ON "helpdesk"."AutomationConditions" ("PriorityCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id4" ON "helpdesk"."AutomationConditions" ("RelatedDeviceChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id5" ON "helpdesk"."AutomationConditions" ("RelatedDeviceCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id6" ON "helpdesk"."AutomationConditions" ("RelatedDeviceDepartmentCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id7" ON "helpdesk"."AutomationConditions" ("RequesterChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id8" ON "helpdesk"."AutomationConditions" ("RequesterCondition_Argument_Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Categories_CategoryCh" FOREIGN KEY ("CategoryChangedCondition_Argument_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Categories_Category_2" FOREIGN KEY ("CategoryCondition_Argument_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Priorities_PriorityCh" FOREIGN KEY ("PriorityChangedCondition_Argument_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Priorities_Priority_2" FOREIGN KEY ("PriorityCondition_Argument_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_RelatedDeviceChangedCondition_Argument_Id" FOREIGN KEY ("RelatedDeviceChangedCondition_Argument_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_RelatedDeviceCondition_Argument_Id" FOREIGN KEY ("RelatedDeviceCondition_Argument_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe" FOREIGN KEY ("RelatedDeviceDepartmentCondition_Argument_Id") REFERENCES "helpdesk"."Departments" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange" FOREIGN KEY ("RequesterChangedCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit" FOREIGN KEY ("RequesterCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationRuns" RENAME COLUMN "AutomationId" TO "Automation_Id";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketAutomationActionFailed_ActionId" TO "Action_Id";
CREATE INDEX "AutomationRuns_IX_Automation_Id" ON "helpdesk"."AutomationRuns" ("Automation_Id");
CREATE INDEX "TicketEvents_IX_Action_Id" ON "helpdesk"."TicketEvents" ("Action_Id");
ALTER TABLE "helpdesk"."AutomationRuns" ADD CONSTRAINT "FK_helpdesk.AutomationRuns_helpdesk.Automations_Automation_Id" FOREIGN KEY ("Automation_Id") REFERENCES "helpdesk"."Automations" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.AutomationActions_Action_Id" FOREIGN KEY ("Action_Id") REFERENCES "helpdesk"."AutomationActions" ("Id");
ALTER TABLE "helpdesk"."AutomationRuns" DROP COLUMN "AutomationSubject";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketAutomationActionFailed_AutomationId";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketAutomationActionFailed_AutomationSubject";
ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketAutomationActionFailed_ActionType";
ALTER TABLE "helpdesk"."Rooms" ADD "Deleted" bool NOT NULL DEFAULT FALSE;

                DELETE FROM helpdesk."Filters" AS del
                USING (
                    SELECT flt."Id"
                    FROM helpdesk."Filters" AS flt
                    LEFT OUTER JOIN helpdesk."Users" AS usr 
                        ON usr."Id" = flt."AssigneeFilter_AssigneeId"
                    WHERE flt."Discriminator" = 'AssigneeFilter' AND usr."Id" IS NULL OR usr."Deleted"
                ) AS redundant
                WHERE del."Id" = redundant."Id";

                DELETE FROM helpdesk."Filters" AS del
                USING (
                    SELECT flt."Id"
                    FROM helpdesk."Filters" AS flt
                    LEFT OUTER JOIN helpdesk."Categories" AS cat
                        ON cat."Id" = flt."CategoryFilter_CategoryId"
                    WHERE flt."Discriminator" = 'CategoryIdWithAllCategoriesFilter' AND cat."Id" IS NULL
                ) AS redundant
                WHERE del."Id" = redundant."Id";

                DELETE FROM helpdesk."Filters" AS del
                USING (
                    SELECT flt."Id"
                    FROM helpdesk."Filters" AS flt
                    LEFT OUTER JOIN helpdesk."Priorities" AS pri
                        ON pri."Id" = flt."PriorityFilter_PriorityId"
                    WHERE flt."Discriminator" = 'PriorityFilter' AND pri."Id" IS NULL
                ) AS redundant
                WHERE del."Id" = redundant."Id";
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "AssigneeFilter_AssigneeId" TO "Assignee_Id";
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "CategoryFilter_CategoryId" TO "Category_Id";
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "PriorityFilter_PriorityId" TO "Priority_Id";
CREATE INDEX "Filters_IX_Assignee_Id" ON "helpdesk"."Filters" ("Assignee_Id");
CREATE INDEX "Filters_IX_Category_Id" ON "helpdesk"."Filters" ("Category_Id");
CREATE INDEX "Filters_IX_Priority_Id" ON "helpdesk"."Filters" ("Priority_Id");
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Labels" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."TicketAssignments" ADD "Deleted" bool NOT NULL DEFAULT FALSE;
INSERT INTO helpdesk."TicketAssignments"("Id", "CreationDate", "IsActive", "Deleted", "User_Id")
                SELECT ass."MissingTicketAssignmentId", NOW(), false, true, (SELECT "Id" from helpdesk."Users" order by "Id" limit 1)
                FROM (
                    SELECT DISTINCT te."_ticketAssignmentId" as "MissingTicketAssignmentId" FROM helpdesk."TicketEvents" AS te
                    LEFT OUTER JOIN helpdesk."TicketAssignments" AS ta ON ta."Id" = te."_ticketAssignmentId"
                    WHERE ta."Id" IS NULL AND te."_ticketAssignmentId" IS NOT NULL
                    ) AS ass;
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "_ticketAssignmentId" TO "TicketAssignment_Id";
CREATE INDEX "TicketEvents_IX_TicketAssignment_Id" ON "helpdesk"."TicketEvents" ("TicketAssignment_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.TicketAssignments_TicketAssig" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id");
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "View_Id" TO "View_Conditions_Id";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "TicketAssigneeViewCondition_Argument" TO "TicketAssigneeViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "TicketCategoryViewCondition_Argument" TO "TicketCategoryViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "TicketPriorityViewCondition_Argument" TO "TicketPriorityViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "TicketRelatedDeviceViewCondition_Argument" TO "TicketRelatedDeviceViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "TicketRequesterViewCondition_Argument" TO "TicketRequesterViewCondition_Argument_Id";
CREATE INDEX "ViewConditions_IX_Argument_Id" ON "helpdesk"."ViewConditions" ("TicketAssigneeViewCondition_Argument_Id");
CREATE INDEX "ViewConditions_IX_Argument_Id1" ON "helpdesk"."ViewConditions" ("TicketCategoryViewCondition_Argument_Id");
CREATE INDEX "ViewConditions_IX_Argument_Id2" ON "helpdesk"."ViewConditions" ("TicketPriorityViewCondition_Argument_Id");
CREATE INDEX "ViewConditions_IX_Argument_Id3" ON "helpdesk"."ViewConditions" ("TicketRelatedDeviceViewCondition_Argument_Id");
CREATE INDEX "ViewConditions_IX_Argument_Id4" ON "helpdesk"."ViewConditions" ("TicketRequesterViewCondition_Argument_Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Users_TicketAssigneeViewCon" FOREIGN KEY ("TicketAssigneeViewCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Categories_TicketCategoryVi" FOREIGN KEY ("TicketCategoryViewCondition_Argument_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Priorities_TicketPriorityVi" FOREIGN KEY ("TicketPriorityViewCondition_Argument_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Devices_TicketRelatedDevice" FOREIGN KEY ("TicketRelatedDeviceViewCondition_Argument_Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Users_TicketRequesterViewCo" FOREIGN KEY ("TicketRequesterViewCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."RoomConversationStatusUsers" ADD CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.ConversationSt" FOREIGN KEY ("RoomConversationStatus_Id") REFERENCES "helpdesk"."ConversationStatus" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomConversationStatusUsers" ADD CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Devices" ADD CONSTRAINT "FK_helpdesk.Devices_helpdesk.Departments_Department_Id" FOREIGN KEY ("Department_Id") REFERENCES "helpdesk"."Departments" ("Id");
ALTER TABLE "helpdesk"."Categories" ALTER COLUMN "Default" DROP DEFAULT;
ALTER TABLE "helpdesk"."Priorities" ALTER COLUMN "Default" DROP DEFAULT, ALTER COLUMN "Order" DROP DEFAULT;
-- 201608251128458_TicketAutomationRunEventFix

                DO $$
                DECLARE 
                  inconsistanced_events CURSOR FOR 
                  SELECT 
                    "Id", 
                    "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" AS "SucceededActions", 
                    "TicketAutomationRunEvent_FailedActionEventIdsSerialized" AS "FailedActions" 
                  FROM "helpdesk"."TicketEvents" WHERE "Id" IN 
                  (
                    SELECT successActionEvents."Id" FROM 
                    "helpdesk"."TicketEvents" e, 
                    (SELECT 
                      UNNEST(regexp_split_to_array("TicketAutomationRunEvent_SucceededActionEventIdsSerialized", E'\\|'))::UUID AS "TicketEventActionId",
                      "Id"
                     FROM "helpdesk"."TicketEvents"
                     WHERE length("TicketAutomationRunEvent_SucceededActionEventIdsSerialized") > 0) successActionEvents
                    WHERE 
                    e."Id" = successActionEvents."TicketEventActionId"
                    AND e."Discriminator" = 'TicketAutomationActionFailed'    
                    UNION
                    SELECT successActionEvents."Id" FROM 
                    "helpdesk"."TicketEvents" e, 
                    (SELECT 
                      UNNEST(regexp_split_to_array("TicketAutomationRunEvent_FailedActionEventIdsSerialized", E'\\|'))::UUID AS "TicketEventActionId",
                      "Id"
                     FROM "helpdesk"."TicketEvents"
                     WHERE length("TicketAutomationRunEvent_FailedActionEventIdsSerialized") > 0) successActionEvents
                    WHERE 
                    e."Id" = successActionEvents."TicketEventActionId"
                    AND e."Discriminator" <> 'TicketAutomationActionFailed'
                  );
                  succeeded TEXT;
                BEGIN
                  FOR e IN inconsistanced_events LOOP
                    succeeded := e."FailedActions";
                    EXECUTE 'UPDATE "helpdesk"."TicketEvents" SET "TicketAutomationRunEvent_FailedActionEventIdsSerialized" = "TicketAutomationRunEvent_SucceededActionEventIdsSerialized", "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" = $1 WHERE "Id" = $2' USING succeeded, e."Id";
                  END LOOP;
                END $$;
-- 201608251218321_Reports
-- Reports as the later migrations and the model continue from it; as written with the columns of another version (Activity, CheckSum, Description, Layout, Name, Query, Zoom).
CREATE TABLE "helpdesk"."Reports" ("CheckSum" varchar(128) NOT NULL, "CreationDate" timestamp NOT NULL, "FinishDate" timestamp, "ReportStatus" int4 NOT NULL, "ReportType" int4 NOT NULL, "RequestJson" text, "ResultJson" text, CONSTRAINT "PK_helpdesk.Reports" PRIMARY KEY ("CheckSum"));
-- 201608311202047_RefactorAbsences
CREATE INDEX "Absences_IX_StartDate_EndDate" ON "helpdesk"."Absences" ("StartDate", "EndDate");

            CREATE VIEW helpdesk."PendingReplacements"("AbsenceStartDate", "AbsenceEndDate", "AbsentUser_Id", "ReplacementUser_Id") AS
                WITH RECURSIVE rec AS(
                    SELECT ab."StartDate", ab."EndDate", ab."AbsentUser_Id", ab."ReplacementUser_Id"
                    FROM helpdesk."Absences" AS ab
                    LEFT OUTER JOIN helpdesk."Absences" replacement
                        ON ab."ReplacementUser_Id" = replacement."AbsentUser_Id" 
                        AND replacement."StartDate" <= timezone('UTC', current_timestamp) AND replacement."EndDate" > timezone('UTC', current_timestamp)
                    WHERE 
                        replacement."AbsentUser_Id" IS null
                        AND ab."StartDate" <= timezone('UTC', current_timestamp) AND ab."EndDate" > timezone('UTC', current_timestamp) 
                UNION ALL
                    SELECT ab."StartDate", ab."EndDate", ab."AbsentUser_Id", rec."ReplacementUser_Id"
                    FROM rec
                    JOIN helpdesk."Absences" as ab
                        ON ab."ReplacementUser_Id" = rec."AbsentUser_Id"
                        AND ab."StartDate" <= timezone('UTC', current_timestamp) AND ab."EndDate" > timezone('UTC', current_timestamp)
                ) 
                SELECT "StartDate" as "AbsenceStartDate", "EndDate" as "AbsenceEndDate", "AbsentUser_Id", "ReplacementUser_Id"
                from rec;
-- 201609051013498_AddedAutomatonAssigneeCondition
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeChangedCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeChangedCondition_Argument_Id" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeCondition_Argument_Id" int4;
CREATE INDEX "AutomationConditions_IX_Argument_Id9" ON "helpdesk"."AutomationConditions" ("AssigneeChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id10" ON "helpdesk"."AutomationConditions" ("AssigneeCondition_Argument_Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged" FOREIGN KEY ("AssigneeChangedCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi" FOREIGN KEY ("AssigneeCondition_Argument_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201609051153043_RefactorAbsences2
-- The nVision stand-in's SQL (stubs/nVisionServer) may hold OngoingAbsences as a plain table for the Web API.
DO $$ BEGIN IF EXISTS (SELECT 1 FROM pg_tables WHERE schemaname = 'helpdesk' AND tablename = 'OngoingAbsences') THEN DROP TABLE helpdesk."OngoingAbsences"; END IF; END $$;
DROP VIEW helpdesk."PendingReplacements";

            CREATE OR REPLACE VIEW helpdesk."OngoingAbsences"("Absence_Id", "AbsenceStartDate", "AbsenceEndDate", "AbsentUser_Id", "ReplacementUser_Id") AS
                WITH RECURSIVE rec AS(
                    SELECT ab."Id", ab."StartDate", ab."EndDate", ab."AbsentUser_Id", ab."ReplacementUser_Id"
                    FROM helpdesk."Absences" AS ab
                    LEFT OUTER JOIN helpdesk."Absences" replacement
                        ON ab."ReplacementUser_Id" = replacement."AbsentUser_Id" 
                        AND replacement."StartDate" <= timezone('UTC', current_timestamp) AND replacement."EndDate" > timezone('UTC', current_timestamp)
                    WHERE 
                        replacement."AbsentUser_Id" IS null
                        AND ab."StartDate" <= timezone('UTC', current_timestamp) AND ab."EndDate" > timezone('UTC', current_timestamp) 
                UNION ALL
                    SELECT ab."Id", ab."StartDate", ab."EndDate", ab."AbsentUser_Id", rec."ReplacementUser_Id"
                    FROM rec
                    JOIN helpdesk."Absences" as ab
                        ON ab."ReplacementUser_Id" = rec."AbsentUser_Id"
                        AND ab."StartDate" <= timezone('UTC', current_timestamp) AND ab."EndDate" > timezone('UTC', current_timestamp)
                ) 
                SELECT "Id" as "Absence_Id", "StartDate" as "AbsenceStartDate", "EndDate" as "AbsenceEndDate", "AbsentUser_Id", "ReplacementUser_Id"
                from rec;
-- 201609060744580_RemoveMinutesFromLastUpdatedCondition

            UPDATE helpdesk."AutomationConditions"
                SET "LastUpdatedCondition_Argument" = 
                    (Case "LastUpdatedCondition_Argument" /60 
                        WHEN 0 THEN 1
                        ELSE "LastUpdatedCondition_Argument" /60 
                    END),
                    "LastUpdatedCondition_Operator" = 0
            WHERE 
                type = 'LastUpdatedCondition'
                AND "LastUpdatedCondition_Operator" = 2;
-- 201609131254218_NpgSqlDefaultDateTimeFix
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Articles"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "LastUpdateDate" TYPE timestamp USING CAST("LastUpdateDate" AS timestamp);
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "LastUpdateDate" SET NOT NULL;
ALTER TABLE "helpdesk"."Articles" ALTER COLUMN "LastUpdateDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Articles"
                   SET "LastUpdateDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "LastUpdateDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."AutomationRuns" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."AutomationRuns"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."Automations" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."Automations" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."Automations" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Automations"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."BusEvents"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "HandleTimestamp" TYPE timestamp USING CAST("HandleTimestamp" AS timestamp);
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "HandleTimestamp" SET NOT NULL;
ALTER TABLE "helpdesk"."BusEvents" ALTER COLUMN "HandleTimestamp" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."BusEvents"
                   SET "HandleTimestamp"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "HandleTimestamp" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."ConversationStatus" ALTER COLUMN "LastEventDate" TYPE timestamp USING CAST("LastEventDate" AS timestamp);
ALTER TABLE "helpdesk"."ConversationStatus" ALTER COLUMN "LastEventDate" SET NOT NULL;
ALTER TABLE "helpdesk"."ConversationStatus" ALTER COLUMN "LastEventDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."ConversationStatus"
                   SET "LastEventDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "LastEventDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."EmailStamps"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."HandlerEvents"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "StartTimestamp" TYPE timestamp USING CAST("StartTimestamp" AS timestamp);
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "StartTimestamp" SET NOT NULL;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "StartTimestamp" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."HandlerEvents"
                   SET "StartTimestamp"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "StartTimestamp" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "HandleTimestamp" TYPE timestamp USING CAST("HandleTimestamp" AS timestamp);
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "HandleTimestamp" SET NOT NULL;
ALTER TABLE "helpdesk"."HandlerEvents" ALTER COLUMN "HandleTimestamp" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."HandlerEvents"
                   SET "HandleTimestamp"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "HandleTimestamp" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."LocalEmailMessages" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."LocalEmailMessages" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."LocalEmailMessages" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."LocalEmailMessages"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."PrivateMessages" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."PrivateMessages"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."RoomEvents" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."RoomEvents" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."RoomEvents" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."RoomEvents"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."TicketAssignments" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."TicketAssignments" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."TicketAssignments" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."TicketAssignments"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."TicketEvents" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."TicketEvents" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."TicketEvents" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."TicketEvents"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreationDate" TYPE timestamp USING CAST("CreationDate" AS timestamp);
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreationDate" SET NOT NULL;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreationDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Tickets"
                   SET "CreationDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "CreationDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDate" TYPE timestamp USING CAST("LastUpdateDate" AS timestamp);
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDate" SET NOT NULL;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDate" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Tickets"
                   SET "LastUpdateDate"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "LastUpdateDate" = '-infinity'::timestamp without time zone;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDateForEndUser" TYPE timestamp USING CAST("LastUpdateDateForEndUser" AS timestamp);
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDateForEndUser" SET NOT NULL;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "LastUpdateDateForEndUser" SET DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
UPDATE helpdesk."Tickets"
                   SET "LastUpdateDateForEndUser"='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE "LastUpdateDateForEndUser" = '-infinity'::timestamp without time zone;
-- 201609260649440_SanitizeFileNames

                UPDATE "helpdesk"."Files" SET "Name" = regexp_replace("Name", '[+%&#]', '_', 'g');
-- 201609281155072_AddLocalSettings
CREATE TABLE "helpdesk"."LocalSettings" ("Id" int4 NOT NULL DEFAULT 0, "Type" text, "IsReadOnly" bool NOT NULL DEFAULT FALSE, "Value" text, CONSTRAINT "PK_helpdesk.LocalSettings" PRIMARY KEY ("Id"));
-- 201609281217553_AddHelpdeskInstallationDateToSettings

                INSERT INTO "helpdesk"."LocalSettings"("Id", "Type", "IsReadOnly", "Value")
                VALUES(
                    0,
                    'System.DateTime',
                    true,
                    (
                        SELECT 
                            '"' || COALESCE(migration."MigrationTime", firstTicket."CreationDate", NOW() AT TIME ZONE 'UTC') || '"'
                        FROM 
                        (SELECT MAX("CreationDate") AS "MigrationTime" FROM "helpdesk"."TicketEvents" WHERE "Discriminator" = 'TicketMigratedEvent') migration,
                        (SELECT MIN("CreationDate") AS "CreationDate" FROM "helpdesk"."TicketEvents" WHERE "Discriminator" <> 'TicketMigratedEvent') firstTicket
                    )
                );
-- 201609301218363_AddExceptionToBusEvents
ALTER TABLE "helpdesk"."BusEvents" ADD "Exception" text;
-- 201610181342173_RemoveInvalidCategoriesPriorities
UPDATE "helpdesk"."Categories" SET "Deleted" = TRUE WHERE "Id"::TEXT = "Name";
UPDATE "helpdesk"."Priorities" SET "Deleted" = TRUE WHERE "Id"::TEXT = "Name";
-- 201611240936350_ExtendAutomationConditions
ALTER TABLE "helpdesk"."AutomationConditions" ADD "StatusCondition_Operator" int4 DEFAULT 0; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."AutomationConditions" ADD "StatusCondition_Argument" int4 DEFAULT 0; -- nullable: a column of one subtype
-- 201611240938352_DeletedAutomationsWithoutActions
UPDATE helpdesk."Automations" SET "Deleted"=true WHERE "Id" 
                    NOT IN ( SELECT "Automation_Id" FROM helpdesk."AutomationActions" WHERE "Deleted"= false);
-- 201612121039073_AddTicketSourceConditionOnUpdate
ALTER TABLE "helpdesk"."AutomationConditions" ADD "TicketSourceChangedCondition_Operator" int4 DEFAULT 0; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."AutomationConditions" ADD "TicketSourceChangedCondition_Argument" int4 NOT NULL DEFAULT 0;
-- 201612121436085_ExtendLastUpdateConditioOfTicketStatusCondition
INSERT INTO helpdesk."AutomationConditions"  ("Id", "Automation_Conditions_Id", "type", "StatusCondition_Operator", "StatusCondition_Argument")
                    SELECT md5(random()::text || clock_timestamp()::text)::uuid, "Automation_Conditions_Id", 'StatusCondition', 1, 4
                    FROM helpdesk."AutomationConditions" WHERE type = 'LastUpdatedCondition';
-- 201612121727263_RemoveDuplicatedAbsentUserTicketsViews

                SELECT v."Id" AS view_id, ucf."User_Id" AS replacement_user_id, vc."TicketAssigneeViewCondition_Argument_Id" AS absent_user_id INTO TEMPORARY TABLE absent_user_tickets_views
                FROM helpdesk."Views" AS v
                INNER JOIN helpdesk."UserCustomFilterings" AS ucf ON v."UserCustomFiltering_Id" = ucf."Id"
                INNER JOIN helpdesk."ViewConditions" AS vc ON v."Id" = vc."View_Conditions_Id"
                WHERE 
                  v."ViewType" = 5 AND
                  vc."Discriminator" = 'TicketAssigneeViewCondition';

                SELECT a1.view_id INTO TEMPORARY TABLE duplicated_absent_user_tickets_views
                FROM absent_user_tickets_views AS a1
                INNER JOIN absent_user_tickets_views AS a2 ON a1.view_id <> a2.view_id AND a1.replacement_user_id = a2.replacement_user_id AND a1.absent_user_id = a2.absent_user_id;

                DELETE FROM helpdesk."Views" AS v WHERE v."Id" IN (SELECT view_id FROM duplicated_absent_user_tickets_views);

                DROP TABLE duplicated_absent_user_tickets_views, absent_user_tickets_views;
-- 201701241246021_UserCustomSettings
ALTER TABLE "helpdesk"."Users" ADD "CustomSettings" text NOT NULL DEFAULT '';
-- 201701261536296_AddOriginalCoverToArticle
ALTER TABLE "helpdesk"."Articles" ADD "OriginalCover_Id" uuid; -- optional as the cover: NOT NULL refuses every article without one
CREATE INDEX "Articles_IX_OriginalCover_Id" ON "helpdesk"."Articles" ("OriginalCover_Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_OriginalCover_Id" FOREIGN KEY ("OriginalCover_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
UPDATE helpdesk."Articles" SET "OriginalCover_Id" = "Cover_Id";
-- 201701261543258_FixCascadeDeleteInArticleCovers
ALTER TABLE "helpdesk"."Articles" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Articles_helpdesk.Files_Cover_Id";
ALTER TABLE "helpdesk"."Articles" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Articles_helpdesk.Files_OriginalCover_Id";
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_Cover_Id" FOREIGN KEY ("Cover_Id") REFERENCES "helpdesk"."Files" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_OriginalCover_Id" FOREIGN KEY ("OriginalCover_Id") REFERENCES "helpdesk"."Files" ("Id");
-- 201702010811277_ArticleCustomFiltering
update "helpdesk"."Filters" set "Discriminator" = 'TicketCategoryFilter' where "Discriminator" = 'CategoryIdWithAllCategoriesFilter';
update "helpdesk"."Filters" set "Discriminator" = 'TicketPriorityFilter' where "Discriminator" = 'PriorityFilter';
update "helpdesk"."Filters" set "Discriminator" = 'TicketAssigneeFilter' where "Discriminator" = 'AssigneeFilter';
update "helpdesk"."Filters" set "Discriminator" = 'TicketDateFilter' where "Discriminator" = 'DateFilter';
update "helpdesk"."Filters" set "Discriminator" = 'TicketStatusFilter' where "Discriminator" = 'StatusFilter';
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Categories_Category_Id";
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "DateFilter_DateFilterType" TO "TicketDateFilter_DateFilterType";
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "StatusFilter_TicketStatus" TO "TicketStatusFilter_TicketStatus";
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_Subject" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."FilterGroups" RENAME COLUMN "FilterType" TO "FilterType_TicketFilterType";
ALTER TABLE "helpdesk"."FilterGroups" ALTER COLUMN "FilterType_TicketFilterType" TYPE int4 USING CAST("FilterType_TicketFilterType" AS int4);
ALTER TABLE "helpdesk"."FilterGroups" ALTER COLUMN "FilterType_TicketFilterType" DROP NOT NULL;
ALTER TABLE "helpdesk"."FilterGroups" ALTER COLUMN "FilterType_TicketFilterType" DROP DEFAULT;
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_ArticleFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "ArticleStatusFilter_ArticleStatus" int4;
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "Category_Id" TO "Category_Id1";
ALTER TABLE "helpdesk"."Filters" ADD "Category_Id" uuid;
CREATE INDEX "Filters_IX_Category_Id_Article" ON "helpdesk"."Filters" ("Category_Id");
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1" FOREIGN KEY ("Category_Id1") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
-- 201702011212092_UpdateEmailStamps
DROP INDEX IF EXISTS "helpdesk"."EmailStamps_IX_TicketEvent_Id";
ALTER TABLE "helpdesk"."EmailStamps" ADD "Direction" int4;
ALTER TABLE "helpdesk"."EmailStamps" ADD "Absence_Id" uuid;
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "TicketEvent_Id" TYPE uuid USING CAST("TicketEvent_Id" AS uuid);
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "TicketEvent_Id" DROP NOT NULL;
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "TicketEvent_Id" DROP DEFAULT;
UPDATE helpdesk."EmailStamps" SET "Direction" = 0 WHERE "Discriminator" = 'IncomingEmailStamp';
UPDATE helpdesk."EmailStamps" SET "Direction" = 1 WHERE "Discriminator" = 'OutgoingEmailStamp';
UPDATE helpdesk."EmailStamps" SET "Discriminator" = 'TicketEmailStamp';

                    DELETE FROM helpdesk."EmailStamps"
                      WHERE ("Direction" = 0 AND "From_Id" IS NULL) OR ("Direction" = 1 AND "To_Id" IS NULL);

                    ALTER TABLE helpdesk."EmailStamps"
                      ADD CONSTRAINT "From_Id_Not_Null_When_Incoming" 
                      CHECK ("Direction" <> 0 OR ("Direction" = 0 AND "From_Id" IS NOT NULL));

                    ALTER TABLE helpdesk."EmailStamps"
                      ADD CONSTRAINT "To_Id_Not_Null_When_Outgoing" 
                      CHECK ("Direction" <> 1 OR ("Direction" = 1 AND "To_Id" IS NOT NULL));
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "Direction" TYPE int4 USING CAST("Direction" AS int4);
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "Direction" SET NOT NULL;
ALTER TABLE "helpdesk"."EmailStamps" ALTER COLUMN "Direction" DROP DEFAULT;
CREATE INDEX "EmailStamps_IX_Absence_Id" ON "helpdesk"."EmailStamps" ("Absence_Id");
CREATE INDEX "EmailStamps_IX_TicketEvent_Id" ON "helpdesk"."EmailStamps" ("TicketEvent_Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Absences_Absence_Id" FOREIGN KEY ("Absence_Id") REFERENCES "helpdesk"."Absences" ("Id") ON DELETE CASCADE;
-- 201702011307362_AddSourceToTicket
ALTER TABLE "helpdesk"."Tickets" ADD "Source" int4 NOT NULL DEFAULT 0;

                UPDATE helpdesk."Tickets" SET
                  "Source" = 1 -- Mail
                WHERE "Id" IN (
                  SELECT DISTINCT(te."Ticket_Id")
                  FROM helpdesk."EmailStamps" es
                  INNER JOIN helpdesk."TicketEvents" te ON es."TicketEvent_Id" = te."Id"
                  WHERE
                    es."Direction" = 0 AND -- Incoming
                    te."Type" = 0 -- Created
                );
-- 201702061459210_AddUpdaterTicketRoleCondition
ALTER TABLE "helpdesk"."AutomationConditions" ADD "UserTicketRoleCondition_Argument" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "UserTicketRoleCondition_Operator" int4;
-- 201702070857551_TicketAssignmentCustomFilters
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Categories_Category_Id";
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1";
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_TicketAssignmentFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "TicketAssignmentStatusFilter_IsActiveTicketAssignment" bool;
ALTER TABLE "helpdesk"."Filters" ADD "Department_Id" int4;
ALTER TABLE "helpdesk"."Filters" ADD "User_Id" int4;
ALTER TABLE "helpdesk"."Filters" ADD "Category_Id2" uuid;
CREATE INDEX "Filters_IX_Department_Id" ON "helpdesk"."Filters" ("Department_Id");
CREATE INDEX "Filters_IX_User_Id" ON "helpdesk"."Filters" ("User_Id");
CREATE INDEX "Filters_IX_Category_Id2" ON "helpdesk"."Filters" ("Category_Id2");
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1" FOREIGN KEY ("Category_Id1") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Departments_Department_Id" FOREIGN KEY ("Department_Id") REFERENCES "helpdesk"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id2" FOREIGN KEY ("Category_Id2") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
UPDATE "helpdesk"."Filters" SET "Category_Id2" = "Category_Id1" WHERE "Category_Id2" IS NULL AND "Category_Id1" IS NOT NULL AND "Discriminator" = 'TicketCategoryFilter';
-- 201702071008467_ArticleCustomSettings
ALTER TABLE "helpdesk"."Articles" ADD "CustomSettings" text;
-- 201702131225143_TicketAssignmentCustomFilteringFix
ALTER TABLE "helpdesk"."Filters" RENAME COLUMN "User_Id" TO "Initiator_Id";
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_TicketEventFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "TicketAssignmentEnabledUserFilter_UserEnabled" bool;
ALTER TABLE "helpdesk"."Filters" ADD "TicketEventDateFilter_DateFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "TicketEventTheEventFilter_EventType" int4;
-- 201702160857458_TicketEventInitiatorCustomFilteringFix
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Users_Initiator_Id";
-- 201702171012161_NotificationsMigrationAll
-- Notifications as the later migrations and the model continue from it; as written with the columns of another version (AbsenceEndDate, AbsenceStartDate, AbsentUser_Id, Action, ActionName, Assignee_Id, AssigneeId, AutomationActionRun_Id, AutomationName, AutomationRun_Id, CommentAuthor_Id, CreationDate, Creator_Id, DisabledOrNotActivatedUser_Id, Discriminator, DueDate, Id, IsRead, NewAssignee_Id, NewAssigneeId, NewRequester_Id, NewRequesterId, NewValue, Object, OldAssignee_Id, OldAssigneeId, OldRequester_Id, OldRequesterId, OldValue, OriginUser_Id, OriginUser_Id1, OriginUser_Id2, RecipientId, Requester_Id, WatchedTicket_Id).
ALTER TABLE "helpdesk"."EmailStamps" DROP CONSTRAINT IF EXISTS "FK_helpdesk.EmailStamps_helpdesk.Absences_Absence_Id";
ALTER TABLE "helpdesk"."EmailStamps" DROP CONSTRAINT IF EXISTS "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id";
DROP INDEX IF EXISTS "helpdesk"."EmailStamps_IX_Absence_Id";
CREATE TABLE "helpdesk"."Notifications" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "ImportanceType" int4 NOT NULL, "IsRead" bool NOT NULL, "RecipientId" int4 NOT NULL, "Type" int4 NOT NULL, "AbsenceNotificationWithAbsenceDetails_End" timestamp, "AbsenceNotificationWithAbsenceDetails_Start" timestamp, "AbsenceStartedNotification_End" timestamp, "ErrorMessageFromEmailAddressMatchingMultipleUsers_DuplicatedEma" text, "ErrorMessageFromUnknownEmailAddress_UnknownEmailAddress" text, "MetricOverRunNotification_MetricName" text, "MetricOverRunNotification_TicketDisplayId" int4, "MetricOverRunNotification_TicketSubject" text, "TicketNotification_TicketDeleted" bool, "TicketNotification_TicketDisplayId" int4, "TicketNotification_TicketSubject" text, "TicketCommentAddedNotification_CommentContent" text, "TicketStatusChangedByAutomationNotification_NewStatus" int4, "TicketStatusChangedByAutomationNotification_OldStatus" int4, "TicketStatusChangedByUserNotification_NewStatus" int4, "TicketStatusChangedByUserNotification_OldStatus" int4, "Discriminator" varchar(128) NOT NULL, "AbsentUser_Id" int4, "OriginUser_Id" int4, "AutomationActionRun_Id" uuid, "DisabledOrNotActivatedUser_Id" int4, "AutomationRun_Id" uuid, "OriginUser_Id1" int4, "CommentAuthor_Id" int4, "Assignee_Id" int4, "Creator_Id" int4, "Requester_Id" int4, "NewAssignee_Id" int4, "OldAssignee_Id" int4, "NewRequester_Id" int4, "OldRequester_Id" int4, "OriginUser_Id2" int4, "WatchedTicket_Id" uuid, CONSTRAINT "PK_helpdesk.Notifications" PRIMARY KEY ("Id"));
CREATE INDEX "Notifications_IX_RecipientId_CreationDate" ON "helpdesk"."Notifications" ("RecipientId", "CreationDate");
CREATE INDEX "Notifications_IX_RecipientId_IsRead" ON "helpdesk"."Notifications" ("RecipientId", "IsRead");
CREATE INDEX "Notifications_IX_AbsentUser_Id" ON "helpdesk"."Notifications" ("AbsentUser_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id" ON "helpdesk"."Notifications" ("OriginUser_Id");
CREATE INDEX "Notifications_IX_AutomationActionRun_Id" ON "helpdesk"."Notifications" ("AutomationActionRun_Id");
CREATE INDEX "Notifications_IX_DisabledOrNotActivatedUser_Id" ON "helpdesk"."Notifications" ("DisabledOrNotActivatedUser_Id");
CREATE INDEX "Notifications_IX_CommentAuthor_Id" ON "helpdesk"."Notifications" ("CommentAuthor_Id");
CREATE INDEX "Notifications_IX_Assignee_Id" ON "helpdesk"."Notifications" ("Assignee_Id");
CREATE INDEX "Notifications_IX_Creator_Id" ON "helpdesk"."Notifications" ("Creator_Id");
CREATE INDEX "Notifications_IX_Requester_Id" ON "helpdesk"."Notifications" ("Requester_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id1" ON "helpdesk"."Notifications" ("OriginUser_Id1");
CREATE INDEX "Notifications_IX_NewAssignee_Id" ON "helpdesk"."Notifications" ("NewAssignee_Id");
CREATE INDEX "Notifications_IX_OldAssignee_Id" ON "helpdesk"."Notifications" ("OldAssignee_Id");
CREATE INDEX "Notifications_IX_NewRequester_Id" ON "helpdesk"."Notifications" ("NewRequester_Id");
CREATE INDEX "Notifications_IX_OldRequester_Id" ON "helpdesk"."Notifications" ("OldRequester_Id");
CREATE INDEX "Notifications_IX_AutomationRun_Id" ON "helpdesk"."Notifications" ("AutomationRun_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id2" ON "helpdesk"."Notifications" ("OriginUser_Id2");
CREATE INDEX "Notifications_IX_WatchedTicket_Id" ON "helpdesk"."Notifications" ("WatchedTicket_Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD "AbsenceId" uuid;
ALTER TABLE "helpdesk"."EmailStamps" ADD "Ticket_Id" uuid;

                WITH email_stamp_tickets AS (
                  SELECT es."Id", te."Ticket_Id"
                  FROM helpdesk."EmailStamps" es
                  INNER JOIN helpdesk."TicketEvents" te ON te."Id" = es."TicketEvent_Id"
                  WHERE es."Discriminator" = 'TicketEmailStamp'
                )
                UPDATE helpdesk."EmailStamps" es SET
                  "Ticket_Id" = (SELECT "Ticket_Id" FROM email_stamp_tickets WHERE email_stamp_tickets."Id" = es."Id")
                WHERE es."Discriminator" = 'TicketEmailStamp';

                UPDATE helpdesk."EmailStamps" 
                SET "AbsenceId" = "Absence_Id"
                WHERE "Discriminator" = 'AbsenceEmailStamp';
CREATE INDEX "EmailStamps_IX_MessageId" ON "helpdesk"."EmailStamps" ("MessageId");
CREATE INDEX "EmailStamps_IX_AbsenceId" ON "helpdesk"."EmailStamps" ("AbsenceId");
CREATE INDEX "EmailStamps_IX_Ticket_Id" ON "helpdesk"."EmailStamps" ("Ticket_Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" DROP COLUMN "Absence_Id";
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_RecipientId" FOREIGN KEY ("RecipientId") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id" FOREIGN KEY ("AbsentUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id" FOREIGN KEY ("OriginUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat" FOREIGN KEY ("AutomationActionRun_Id") REFERENCES "helpdesk"."AutomationActionRuns" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated" FOREIGN KEY ("DisabledOrNotActivatedUser_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id" FOREIGN KEY ("CommentAuthor_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Requester_Id" FOREIGN KEY ("Requester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1" FOREIGN KEY ("OriginUser_Id1") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id" FOREIGN KEY ("NewAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id" FOREIGN KEY ("OldAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id" FOREIGN KEY ("NewRequester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id" FOREIGN KEY ("OldRequester_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2" FOREIGN KEY ("OriginUser_Id2") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Tickets_WatchedTicket_Id" FOREIGN KEY ("WatchedTicket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
-- 201702171543352_AddIsInternalFieldToTicketCommentNotification
ALTER TABLE "helpdesk"."Notifications" ADD "TicketCommentAddedNotification_IsInternal" bool;
-- 201702210706280_AutomationCustomFiltering
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_AutomationFilterType" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."Filters" ADD "AutomationActionFilter_ActionType" int4 DEFAULT 0; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."Filters" ADD "AutomationStatusFilter_IsActive" bool;
ALTER TABLE "helpdesk"."Filters" ADD "AutomationTriggerFilter_Trigger" int4 DEFAULT 0; -- nullable: a column of one subtype
-- 201702210945100_AddFieldsToTicketAssignmentCustomFiltering
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Departments_Department_Id";
ALTER TABLE "helpdesk"."Filters" ADD "TicketAssignmentDepartmentFilter_WithDepartment" bool;
-- 201702231118140_AddTicketLinks
-- TicketLinks as the later migrations and the model continue from it; as written with the columns of another version (CreationDate, Deleted, Description, Id, Source_Id, Target_Id, Type, User_Id).
CREATE TABLE "helpdesk"."TicketLinks" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Deleted" bool NOT NULL, "Note" text, "Type" int4 NOT NULL, "Source_Id" uuid NOT NULL, "Target_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketLinks" PRIMARY KEY ("Id"));
CREATE INDEX "TicketLinks_IX_Source_Id" ON "helpdesk"."TicketLinks" ("Source_Id");
CREATE INDEX "TicketLinks_IX_Target_Id" ON "helpdesk"."TicketLinks" ("Target_Id");
CREATE INDEX "TicketLinks_IX_User_Id" ON "helpdesk"."TicketLinks" ("User_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketLinkChangedEvent_LinkType" int4;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketLink_Id" uuid;
CREATE INDEX "TicketEvents_IX_TicketLink_Id" ON "helpdesk"."TicketEvents" ("TicketLink_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.TicketLinks_TicketLink_Id" FOREIGN KEY ("TicketLink_Id") REFERENCES "helpdesk"."TicketLinks" ("Id");
INSERT INTO helpdesk."TicketLinks" ("Id", "CreationDate", "Type", "Deleted", "Source_Id", "Target_Id", "User_Id") SELECT uuid_in((md5((random())::text))::cstring), "CreationDate", 4, false, "TicketCreatedAsFollowupEvent_PreviousTicketId", "Ticket_Id", "User_Id" FROM helpdesk."TicketEvents" WHERE "Type" = 0 and "TicketCreatedAsFollowupEvent_PreviousTicketId" IS NOT NULL;
INSERT INTO helpdesk."TicketEvents"("Id", "CreationDate", "Type", "AffectsLastUpdateDateForEndUser", "_originType", "TicketLinkChangedEvent_LinkType", "Discriminator", "Ticket_Id", "User_Id", "TicketLink_Id") SELECT uuid_in((md5((random())::text))::cstring), te."CreationDate", 16, false, 0, 0, 'TicketLinkChanged', te."Ticket_Id", te."User_Id", tl."Id" FROM helpdesk."TicketEvents" as te JOIN helpdesk."TicketLinks" as tl ON te."Ticket_Id" = tl."Source_Id" OR te."Ticket_Id" = tl."Target_Id" WHERE te."Type" = 0 and "TicketCreatedAsFollowupEvent_PreviousTicketId" IS NOT NULL;
-- The follow-up columns stay: the model still maps TicketCreatedAsFollowupEvent to them and no later
-- migration adds them again.
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Source_Id" FOREIGN KEY ("Source_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Target_Id" FOREIGN KEY ("Target_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201702231718329_UpdateNotificationsAndFilters
ALTER TABLE "helpdesk"."FilterGroups" ADD "FilterType_NotificationFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "NotificationDateFilter_DateFilterType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "NotificationImportanceFilter_ImportanceType" int4;
ALTER TABLE "helpdesk"."Filters" ADD "NotificationSubjectFilter_NotificationSubjectType" int4;
ALTER TABLE "helpdesk"."Notifications" ADD "Subject" int4 NOT NULL DEFAULT 0;

                UPDATE helpdesk."Notifications" SET
                "Subject" = 0
                WHERE "Discriminator" LIKE 'Ticket%';

                UPDATE helpdesk."Notifications" SET
                "Subject" = 1
                WHERE "Discriminator" LIKE 'Watcher%';

                UPDATE helpdesk."Notifications" SET
                "Subject" = 2
                WHERE "Discriminator" LIKE 'Absence%';

                UPDATE helpdesk."Notifications" SET
                "Subject" = 3
                WHERE "Discriminator" LIKE 'Automation%';

                UPDATE helpdesk."Notifications" SET
                "Subject" = 4
                WHERE "Discriminator" LIKE 'Error%';
-- 201702241732168_FixUserCustomFilteringRelationToUser
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."Views"') AND attname IN ('UserCustomFiltering_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."Views"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."Views" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."FilterGroups"') AND attname IN ('UserCustomFiltering_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."FilterGroups"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."FilterGroups" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."FilterGroups_IX_UserCustomFiltering_Id";
DROP INDEX IF EXISTS "helpdesk"."UserCustomFilterings_IX_User_Id";
DROP INDEX IF EXISTS "helpdesk"."Views_IX_UserCustomFiltering_Id";
ALTER TABLE "helpdesk"."UserCustomFilterings" RENAME COLUMN "Id" TO "Id_Old";
ALTER TABLE "helpdesk"."UserCustomFilterings" RENAME COLUMN "User_Id" TO "Id";
ALTER TABLE "helpdesk"."UserCustomFilterings" ALTER COLUMN "Id" TYPE int4 USING CAST("Id" AS int4);
ALTER TABLE "helpdesk"."UserCustomFilterings" ALTER COLUMN "Id" SET NOT NULL;
ALTER TABLE "helpdesk"."UserCustomFilterings" ALTER COLUMN "Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."UserCustomFilterings" DROP CONSTRAINT "PK_helpdesk.UserCustomFilterings";
ALTER TABLE "helpdesk"."FilterGroups" RENAME COLUMN "UserCustomFiltering_Id" TO "UserCustomFiltering_Id_Old";
ALTER TABLE "helpdesk"."FilterGroups" ADD "UserCustomFiltering_Id" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."Views" RENAME COLUMN "UserCustomFiltering_Id" TO "UserCustomFiltering_Id_Old";
ALTER TABLE "helpdesk"."Views" ADD "UserCustomFiltering_Id" int4 NOT NULL DEFAULT 0;

                UPDATE helpdesk."FilterGroups" SET 
                "UserCustomFiltering_Id" = (SELECT "Id" FROM helpdesk."UserCustomFilterings" WHERE "Id_Old" = "UserCustomFiltering_Id_Old");

                UPDATE helpdesk."Views" SET 
                "UserCustomFiltering_Id" = (SELECT "Id" FROM helpdesk."UserCustomFilterings" WHERE "Id_Old" = "UserCustomFiltering_Id_Old");
ALTER TABLE "helpdesk"."UserCustomFilterings" ADD CONSTRAINT "PK_helpdesk.UserCustomFilterings" PRIMARY KEY ("Id");
CREATE INDEX "FilterGroups_IX_UserCustomFiltering_Id" ON "helpdesk"."FilterGroups" ("UserCustomFiltering_Id");
CREATE INDEX "UserCustomFilterings_IX_Id" ON "helpdesk"."UserCustomFilterings" ("Id");
CREATE INDEX "Views_IX_UserCustomFiltering_Id" ON "helpdesk"."Views" ("UserCustomFiltering_Id");
ALTER TABLE "helpdesk"."Views" ADD CONSTRAINT "FK_helpdesk.Views_helpdesk.UserCustomFilterings_UserCustomFilte" FOREIGN KEY ("UserCustomFiltering_Id") REFERENCES "helpdesk"."UserCustomFilterings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."FilterGroups" ADD CONSTRAINT "FK_helpdesk.FilterGroups_helpdesk.UserCustomFilterings_UserCust" FOREIGN KEY ("UserCustomFiltering_Id") REFERENCES "helpdesk"."UserCustomFilterings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserCustomFilterings" DROP COLUMN "Id_Old";
ALTER TABLE "helpdesk"."FilterGroups" DROP COLUMN "UserCustomFiltering_Id_Old";
ALTER TABLE "helpdesk"."Views" DROP COLUMN "UserCustomFiltering_Id_Old";
-- 201703061342303_FixTicketFollowUp
UPDATE helpdesk."TicketEvents" SET "Discriminator" = 'TicketCreatedEvent' WHERE "Discriminator" = 'TicketCreatedAsFollowupEvent';
UPDATE helpdesk."TicketEvents" SET "Discriminator" = 'TicketLinkChangedEvent' WHERE "Discriminator" = 'TicketLinkChanged';
-- 201703151837556_AddUserGroups
-- As written the groups of another version (IsManaged, IsActive); UsersDataMappedToInteroperabilitySchema
-- copies IsImportedFromActiveDirectory and Deleted from them.
CREATE TABLE "helpdesk"."UserGroups" ("Id" serial NOT NULL, "Name" text, "Description" text, "IsImportedFromActiveDirectory" bool NOT NULL, "Deleted" bool NOT NULL, CONSTRAINT "PK_helpdesk.UserGroups" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."UserGroupUserGroups" ("UserGroup_Id" int4 NOT NULL, "UserGroup_Id1" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserGroupUserGroups" PRIMARY KEY ("UserGroup_Id", "UserGroup_Id1"));
CREATE INDEX "UserGroupUserGroups_IX_UserGroup_Id" ON "helpdesk"."UserGroupUserGroups" ("UserGroup_Id");
CREATE INDEX "UserGroupUserGroups_IX_UserGroup_Id1" ON "helpdesk"."UserGroupUserGroups" ("UserGroup_Id1");
CREATE TABLE "helpdesk"."UserUserGroups" ("User_Id" int4 NOT NULL, "UserGroup_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserUserGroups" PRIMARY KEY ("User_Id", "UserGroup_Id"));
CREATE INDEX "UserUserGroups_IX_User_Id" ON "helpdesk"."UserUserGroups" ("User_Id");
CREATE INDEX "UserUserGroups_IX_UserGroup_Id" ON "helpdesk"."UserUserGroups" ("UserGroup_Id");
ALTER TABLE "helpdesk"."UserGroupUserGroups" ADD CONSTRAINT "FK_UserGroupUserGroups_UserGroups_UserGroup_Id" FOREIGN KEY ("UserGroup_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."UserGroupUserGroups" ADD CONSTRAINT "FK_UserGroupUserGroups_UserGroups_UserGroup_Id1" FOREIGN KEY ("UserGroup_Id1") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."UserUserGroups" ADD CONSTRAINT "FK_helpdesk.UserUserGroups_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserUserGroups" ADD CONSTRAINT "FK_helpdesk.UserUserGroups_helpdesk.UserGroups_UserGroup_Id" FOREIGN KEY ("UserGroup_Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
-- 201703271217492_AddServiceLevelAgreement
-- FreeWorkDays as the later migrations and the model continue from it; as written with the columns of another version (Date, Id, Name).
-- MetricConditions as the later migrations and the model continue from it; as written with the columns of another version (CommentKeyword, ExcludedByComment, ExcludedByHasReminder, ExcludedByIsOverdue, ExcludedByStatuses, Id, Metric_Id, Priority, StartTriggeredByComment, StartTriggeredByStatuses, StopTriggeredByComment, StopTriggeredByStatuses).
-- Metrics as the later migrations and the model continue from it; as written with the columns of another version (CalendarType, Code, CreatedDate, Description, DurationInMinutes, Id, Name, OverdueAutomationsEnabled, OverdueNotificationsEnabled, ServiceLevelAgreement_Id, TimeTrigger, WeekWorkingHours_Id).
-- WeekDayWorkHours as the later migrations and the model continue from it; as written with the columns of another version (EndTime, Id, IsoDayOfWeek, StartTime, Week_Id).
-- TicketMetricEvents as the later migrations and the model continue from it; as written with the columns of another version (Id, Metric_Id, OccurrenceDate, Ticket_Id, Type).
CREATE TABLE "helpdesk"."FreeWorkDays" ("Id" uuid NOT NULL, "Title" text, "Date" timestamp NOT NULL, CONSTRAINT "PK_helpdesk.FreeWorkDays" PRIMARY KEY ("Id"));
CREATE UNIQUE INDEX "FreeWorkDays_IX_Date" ON "helpdesk"."FreeWorkDays" ("Date");
CREATE TABLE "helpdesk"."MetricConditions" ("Id" uuid NOT NULL, "ConditionType" int4 NOT NULL, "AssigneeGroupMetricCondition_Operator" int4, "AssigneeMetricCondition_Operator" int4, "CategoryMetricCondition_Operator" int4, "PriorityMetricCondition_Operator" int4, "RequestorGroupMetricCondition_Operator" int4, "RequestorMetricCondition_Operator" int4, "SourceMetricCondition_Operator" int4, "SourceMetricCondition_Value" int4, "Metric_Id" uuid, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.MetricConditions" PRIMARY KEY ("Id"));
CREATE INDEX "MetricConditions_IX_Metric_Id" ON "helpdesk"."MetricConditions" ("Metric_Id");
CREATE TABLE "helpdesk"."Metrics" ("Id" uuid NOT NULL, "ArchiveDate" timestamp, "CreationDate" timestamp NOT NULL, "Limit" int4 NOT NULL, "SubscriberEmail" text, "TimeResolveType" int4 NOT NULL, "UseFreeWorkDays" bool NOT NULL, "ServiceLevelAgreement_Id" uuid, "WeekWorkingHours_Id" uuid, "Description" text, "Name" text, "UseWokringHours" bool NOT NULL, CONSTRAINT "PK_helpdesk.Metrics" PRIMARY KEY ("Id"));
CREATE INDEX "Metrics_IX_WeekWorkingHours_Id" ON "helpdesk"."Metrics" ("WeekWorkingHours_Id");
CREATE INDEX "Metrics_IX_ServiceLevelAgreement_Id" ON "helpdesk"."Metrics" ("ServiceLevelAgreement_Id");
CREATE TABLE "helpdesk"."Weeks" ("Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.Weeks" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."WeekDayWorkHours" ("Id" uuid NOT NULL, "End" interval NOT NULL, "Start" interval NOT NULL, "Week_Id" uuid, "Type" int4 NOT NULL, CONSTRAINT "PK_helpdesk.WeekDayWorkHours" PRIMARY KEY ("Id"));
CREATE INDEX "WeekDayWorkHours_IX_Week_Id" ON "helpdesk"."WeekDayWorkHours" ("Week_Id");
CREATE TABLE "helpdesk"."ServiceLevelAgreements" ("Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.ServiceLevelAgreements" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketMetricEvents" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Type" int4 NOT NULL, "Metric_Id" uuid, "Ticket_Id" uuid, CONSTRAINT "PK_helpdesk.TicketMetricEvents" PRIMARY KEY ("Id"));
CREATE INDEX "TicketMetricEvents_IX_Metric_Id" ON "helpdesk"."TicketMetricEvents" ("Metric_Id");
CREATE INDEX "TicketMetricEvents_IX_Ticket_Id" ON "helpdesk"."TicketMetricEvents" ("Ticket_Id");
CREATE TABLE "helpdesk"."AssigneeGroupsMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "UserGroups.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.AssigneeGroupsMetricCondition" PRIMARY KEY ("MetricConditions.Id", "UserGroups.Id"));
CREATE INDEX "AssigneeGroupsMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."AssigneeGroupsMetricCondition" ("MetricConditions.Id");
CREATE INDEX "AssigneeGroupsMetricCondition_IX_UserGroups.Id" ON "helpdesk"."AssigneeGroupsMetricCondition" ("UserGroups.Id");
CREATE TABLE "helpdesk"."AssigneeMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Users.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.AssigneeMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Users.Id"));
CREATE INDEX "AssigneeMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."AssigneeMetricCondition" ("MetricConditions.Id");
CREATE INDEX "AssigneeMetricCondition_IX_Users.Id" ON "helpdesk"."AssigneeMetricCondition" ("Users.Id");
CREATE TABLE "helpdesk"."CategoriesMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Categories.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.CategoriesMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Categories.Id"));
CREATE INDEX "CategoriesMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."CategoriesMetricCondition" ("MetricConditions.Id");
CREATE INDEX "CategoriesMetricCondition_IX_Categories.Id" ON "helpdesk"."CategoriesMetricCondition" ("Categories.Id");
CREATE TABLE "helpdesk"."PrioritiesMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Priorities.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.PrioritiesMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Priorities.Id"));
CREATE INDEX "PrioritiesMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."PrioritiesMetricCondition" ("MetricConditions.Id");
CREATE INDEX "PrioritiesMetricCondition_IX_Priorities.Id" ON "helpdesk"."PrioritiesMetricCondition" ("Priorities.Id");
CREATE TABLE "helpdesk"."RequestorGroupsMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "UserGroups.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.RequestorGroupsMetricCondition" PRIMARY KEY ("MetricConditions.Id", "UserGroups.Id"));
CREATE INDEX "RequestorGroupsMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."RequestorGroupsMetricCondition" ("MetricConditions.Id");
CREATE INDEX "RequestorGroupsMetricCondition_IX_UserGroups.Id" ON "helpdesk"."RequestorGroupsMetricCondition" ("UserGroups.Id");
CREATE TABLE "helpdesk"."RequestorMetricCondition" ("MetricConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Users.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.RequestorMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Users.Id"));
CREATE INDEX "RequestorMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."RequestorMetricCondition" ("MetricConditions.Id");
CREATE INDEX "RequestorMetricCondition_IX_Users.Id" ON "helpdesk"."RequestorMetricCondition" ("Users.Id");
ALTER TABLE "helpdesk"."MetricConditions" ADD CONSTRAINT "FK_helpdesk.MetricConditions_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."Metrics" ADD CONSTRAINT "FK_helpdesk.Metrics_helpdesk.Weeks_WeekWorkingHours_Id" FOREIGN KEY ("WeekWorkingHours_Id") REFERENCES "helpdesk"."Weeks" ("Id");
ALTER TABLE "helpdesk"."Metrics" ADD CONSTRAINT "FK_helpdesk.Metrics_helpdesk.ServiceLevelAgreements_ServiceLeve" FOREIGN KEY ("ServiceLevelAgreement_Id") REFERENCES "helpdesk"."ServiceLevelAgreements" ("Id");
ALTER TABLE "helpdesk"."WeekDayWorkHours" ADD CONSTRAINT "FK_helpdesk.WeekDayWorkHours_helpdesk.Weeks_Week_Id" FOREIGN KEY ("Week_Id") REFERENCES "helpdesk"."Weeks" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."AssigneeGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.MetricCondit" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U" FOREIGN KEY ("UserGroups.Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.MetricConditions_M" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id" FOREIGN KEY ("Users.Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoriesMetricCondition" ADD CONSTRAINT "FK_helpdesk.CategoriesMetricCondition_helpdesk.MetricConditions" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoriesMetricCondition" ADD CONSTRAINT "FK_helpdesk.CategoriesMetricCondition_helpdesk.Categories_Categ" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrioritiesMetricCondition" ADD CONSTRAINT "FK_helpdesk.PrioritiesMetricCondition_helpdesk.MetricConditions" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrioritiesMetricCondition" ADD CONSTRAINT "FK_helpdesk.PrioritiesMetricCondition_helpdesk.Priorities_Prior" FOREIGN KEY ("Priorities.Id") REFERENCES "helpdesk"."Priorities" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.MetricCondi" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_" FOREIGN KEY ("UserGroups.Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.MetricConditions_" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id" FOREIGN KEY ("Users.Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
-- 201704121235549_TicketAssignmentCustomFilteringWithCategory
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1";
ALTER TABLE "helpdesk"."Filters" ADD "TicketAssignmentCategoryFilter_WithCategory" bool;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1" FOREIGN KEY ("Category_Id1") REFERENCES "helpdesk"."Categories" ("Id");
-- 201704130725241_TicketAssignmentCustomFilteringWithCategoryAddDefaultValues
  UPDATE helpdesk."Filters"
                        SET "TicketAssignmentCategoryFilter_WithCategory" = false
                     WHERE "Category_Id1" IS NULL 
                     AND "Discriminator" ='TicketAssignmentCategoryFilter'; 

                     UPDATE helpdesk."Filters"
                        SET "TicketAssignmentCategoryFilter_WithCategory" = true
                     WHERE "Category_Id1" IS NOT NULL
                     AND "Discriminator" ='TicketAssignmentCategoryFilter';
-- 201704131139368_AddMetricResolveTypeOnNotification
ALTER TABLE "helpdesk"."Notifications" ADD "MetricOverRunNotification_ResolveType" int4 DEFAULT 0; -- nullable: a column of one subtype
-- 201704180722170_ExtendTicketMetricEvents
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD "TransgressionTime" interval NOT NULL DEFAULT CAST('0 microseconds' AS interval);
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD "IsRunning" bool NOT NULL DEFAULT FALSE;
-- 201704180820038_FixWithCategoryAssigneeFilter
UPDATE helpdesk."Filters"
SET "TicketAssignmentCategoryFilter_WithCategory" = false
WHERE "Discriminator" ='TicketAssignmentCategoryFilter'; 

UPDATE helpdesk."Filters"
SET "TicketAssignmentCategoryFilter_WithCategory" = true
WHERE "Category_Id1" IS NULL AND "Discriminator" ='TicketAssignmentCategoryFilter';
-- 201704191827323_ExtendTicketMetricEvents_OverRunDate
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD "OverRunDate" timestamp;
-- 201704250843368_CustomFiltersReimplementation
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."FilterGroups"') AND attname IN ('UserCustomFiltering_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."FilterGroups"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."FilterGroups" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
ALTER TABLE "helpdesk"."UserFilters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.UserFilters_helpdesk.Filters_FilterId";
ALTER TABLE "helpdesk"."UserFilters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.UserFilters_helpdesk.FilterGroups_FilterGroup_Id";
DROP INDEX IF EXISTS "helpdesk"."FilterGroups_IX_UserCustomFiltering_Id";
DROP INDEX IF EXISTS "helpdesk"."UserFilters_IX_FilterId";
DROP INDEX IF EXISTS "helpdesk"."UserFilters_IX_FilterGroup_Id";
DROP TABLE "helpdesk"."FilterGroups";
DROP TABLE "helpdesk"."UserFilters";
-- 201704260645380_AddUserFilterSetingsColumn
ALTER TABLE "helpdesk"."Users" ADD "FilterSettings" text;
-- 201705020635044_AddTicketDeletedOnSLANotification
ALTER TABLE "helpdesk"."Notifications" ADD "MetricOverRunNotification_TicketDeleted" bool;

        WITH nT as (
            SELECT t."DisplayId", t."Deleted"
            FROM helpdesk."Tickets" t
        )
        UPDATE helpdesk."Notifications"
        SET "MetricOverRunNotification_TicketDeleted" = nt."Deleted"
        FROM nT
        WHERE ("MetricOverRunNotification_TicketDisplayId" is not null) and "MetricOverRunNotification_TicketDisplayId" = nt."DisplayId";
-- 201705180636569_AddIgnoreNotificationSettings
-- IgnoreNotificationSettings as the later migrations and the model continue from it; as written with the columns of another version (Id, Type).
CREATE TABLE "helpdesk"."IgnoreNotificationSettings" ("Id" uuid NOT NULL, "TypeGroup" int4 NOT NULL, CONSTRAINT "PK_helpdesk.IgnoreNotificationSettings" PRIMARY KEY ("Id"));
-- 201706220644032_ChangedArgumentInAssigneViewFromSingleUserToCollection
CREATE TABLE helpdesk."ViewConditions_TMP" (LIKE helpdesk."ViewConditions" INCLUDING ALL);
INSERT INTO helpdesk."ViewConditions_TMP" SELECT * FROM helpdesk."ViewConditions";
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."ViewConditions"') AND attname IN ('TicketAssigneeViewCondition_Argument_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."ViewConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."ViewConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."ViewConditions_IX_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketAssigneeViewCondition_Argument_Id";
-- 201706261058300_AddTicketAssignmentsViewConfiguration
CREATE TABLE "helpdesk"."TicketAssignmentsViewCondition" ("ViewConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Users.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.TicketAssignmentsViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE INDEX "TicketAssignmentsViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketAssignmentsViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketAssignmentsViewCondition_IX_Users.Id" ON "helpdesk"."TicketAssignmentsViewCondition" ("Users.Id");
INSERT INTO helpdesk."TicketAssignmentsViewCondition"( "ViewConditions.Id", "Users.Id")
                    SELECT VC."Id" AS "ViewConditions.Id", VC."TicketAssigneeViewCondition_Argument_Id" AS "Users.Id"
                        FROM helpdesk."ViewConditions_TMP" VC
                                            JOIN helpdesk."Views" V
                            ON VC."View_Conditions_Id" = V."Id"
                        WHERE V."ViewType" = 0
                        AND VC."Discriminator" = 'TicketAssigneeViewCondition'
                        AND ("TicketAssigneeViewCondition_Operator" = 0 OR "TicketAssigneeViewCondition_Operator" = 1);
DROP TABLE helpdesk."ViewConditions_TMP";
ALTER TABLE "helpdesk"."TicketAssignmentsViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentsViewCondition_helpdesk.ViewConditi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentsViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentsViewCondition_helpdesk.Users_Users" FOREIGN KEY ("Users.Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
-- 201707050809588_AddTicketMetricEventOrigin
-- TicketMetricEventOrigins as the later migrations and the model continue from it; as written with the columns of another version (FreeWorkDayFinished_Id, FreeWorkDayStarted_Id, HistoryEvent, HistoryGroupId, HistoryType, Id, NewAssignee_Id, NewCategory_Id, NewPriority_Id, NewRequestor_Id, OldAssignee_Id, OldCategory_Id, OldPriority_Id, OldRequestor_Id, Status, Ticket_Id, Title, UserAdded_Id, UserGroupAdded_Id, UserGroupRemoved_Id, UserRemoved_Id, WeekDayWorkHoursFinished_Id, WeekDayWorkHoursStarted_Id).
CREATE TABLE "helpdesk"."TicketMetricEventOrigins" ("Id" uuid NOT NULL, "EventOriginType" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "FreeWorkDayFinished_Id" uuid, "FreeWorkDayStarted_Id" uuid, "UserGroupAdded_Id" int4, "UserAdded_Id" int4, "UserGroupRemoved_Id" int4, "UserRemoved_Id" int4, "WeekDayWorkHoursFinished_Id" uuid, "WeekDayWorkHoursStarted_Id" uuid, "OldRequestor_Id" int4, "NewRequestor_Id" int4, "OldPriority_Id" uuid, "NewPriority_Id" uuid, "Ticket_Id" uuid, "OldCategory_Id" uuid, "NewCategory_Id" uuid, "OldAssignee_Id" int4, "NewAssignee_Id" int4, "TicketStatusChangedOrigin_NewStatus" int4, "TicketStatusChangedOrigin_OldStatus" int4, "TicketCommentAddedOrigin_TicketCommentAddedId" uuid, CONSTRAINT "PK_helpdesk.TicketMetricEventOrigins" PRIMARY KEY ("Id"));
CREATE INDEX "TicketMetricEventOrigins_IX_FreeWorkDayFinished_Id" ON "helpdesk"."TicketMetricEventOrigins" ("FreeWorkDayFinished_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_FreeWorkDayStarted_Id" ON "helpdesk"."TicketMetricEventOrigins" ("FreeWorkDayStarted_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_NewAssignee_Id" ON "helpdesk"."TicketMetricEventOrigins" ("NewAssignee_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_OldAssignee_Id" ON "helpdesk"."TicketMetricEventOrigins" ("OldAssignee_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_NewCategory_Id" ON "helpdesk"."TicketMetricEventOrigins" ("NewCategory_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_OldCategory_Id" ON "helpdesk"."TicketMetricEventOrigins" ("OldCategory_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_Ticket_Id" ON "helpdesk"."TicketMetricEventOrigins" ("Ticket_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_NewPriority_Id" ON "helpdesk"."TicketMetricEventOrigins" ("NewPriority_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_OldPriority_Id" ON "helpdesk"."TicketMetricEventOrigins" ("OldPriority_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_NewRequestor_Id" ON "helpdesk"."TicketMetricEventOrigins" ("NewRequestor_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_OldRequestor_Id" ON "helpdesk"."TicketMetricEventOrigins" ("OldRequestor_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserAdded_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserAdded_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserGroupAdded_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserGroupAdded_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserGroupRemoved_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserGroupRemoved_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserRemoved_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserRemoved_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_WeekDayWorkHoursFinished_Id" ON "helpdesk"."TicketMetricEventOrigins" ("WeekDayWorkHoursFinished_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_WeekDayWorkHoursStarted_Id" ON "helpdesk"."TicketMetricEventOrigins" ("WeekDayWorkHoursStarted_Id");
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD "EventOrigin_Id" uuid;
CREATE INDEX "TicketMetricEvents_IX_EventOrigin_Id" ON "helpdesk"."TicketMetricEvents" ("EventOrigin_Id");
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin" FOREIGN KEY ("EventOrigin_Id") REFERENCES "helpdesk"."TicketMetricEventOrigins" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FreeWorkDayFinished_FK" FOREIGN KEY ("FreeWorkDayFinished_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FreeWorkDayStarted_FK" FOREIGN KEY ("FreeWorkDayStarted_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "NewAssignee_FK" FOREIGN KEY ("NewAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "OldAssignee_FK" FOREIGN KEY ("OldAssignee_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "NewCategory_FK" FOREIGN KEY ("NewCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "OldCategory_FK" FOREIGN KEY ("OldCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "Ticket_FK" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "NewPriority_FK" FOREIGN KEY ("NewPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "OldPriority_FK" FOREIGN KEY ("OldPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "NewRequestor_FK" FOREIGN KEY ("NewRequestor_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "OldRequestor_FK" FOREIGN KEY ("OldRequestor_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserAdded_FK" FOREIGN KEY ("UserAdded_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserGroupAdded_FK" FOREIGN KEY ("UserGroupAdded_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserGroupRemoved_FK" FOREIGN KEY ("UserGroupRemoved_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserRemoved_FK" FOREIGN KEY ("UserRemoved_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "WeekDayWorkHoursFinished_FK" FOREIGN KEY ("WeekDayWorkHoursFinished_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "WeekDayWorkHoursStarted_FK" FOREIGN KEY ("WeekDayWorkHoursStarted_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id");
-- 201707061233226_RenameColumnsInTicketMetricEventOrigin
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" RENAME COLUMN "UserGroupAdded_Id" TO "ToUserGroup_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" RENAME COLUMN "UserGroupRemoved_Id" TO "FromUserGroup_Id";
-- 201707071200166_FixTyposInTicketMetricEventOrigin
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" RENAME COLUMN "NewRequestor_Id" TO "NewRequester_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" RENAME COLUMN "OldRequestor_Id" TO "OldRequester_Id";
-- 201707100940126_AddTicketCategoryChangedEventOriginConfiguration
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('NewCategory_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('OldCategory_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.Categories_NewCat" FOREIGN KEY ("NewCategory_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.Categories_OldCat" FOREIGN KEY ("OldCategory_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
-- 201707101042164_RefactorOfTicketMetricEventOrigin
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('NewAssignee_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('OldAssignee_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('NewCategory_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('OldCategory_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "FK_helpdesk.TicketMetricEventOrigins_helpdesk.Tickets_Ticket_Id";
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('NewPriority_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('OldPriority_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('NewRequester_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('OldRequester_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_NewAssignee_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_OldAssignee_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_NewCategory_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_OldCategory_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_Ticket_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_NewPriority_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_OldPriority_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_NewRequester_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketMetricEventOrigins_IX_OldRequester_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketAssigneeChangedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketCategoryChangedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketCommentAddedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketCreatedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketPriorityChangedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketRequesterChangedEvent_Id" uuid;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketStatusChangedEvent_Id" uuid;
CREATE INDEX "TicketMetricEventOrigins_IX_TicketAssigneeChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketAssigneeChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCategoryChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCategoryChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCommentAddedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCommentAddedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCreatedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCreatedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketPriorityChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketPriorityChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketRequesterChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketRequesterChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketStatusChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketStatusChangedEvent_Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketAssigneeChangedEvent_FK" FOREIGN KEY ("TicketAssigneeChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCategoryChangedEvent_FK" FOREIGN KEY ("TicketCategoryChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCommentAddedEvent_FK" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCreatedEvent_FK" FOREIGN KEY ("TicketCreatedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketPriorityChangedEvent_FK" FOREIGN KEY ("TicketPriorityChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketRequesterChangedEvent_FK" FOREIGN KEY ("TicketRequesterChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketStatusChangedEvent_FK" FOREIGN KEY ("TicketStatusChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "TicketCommentAddedOrigin_TicketCommentAddedId";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "TicketStatusChangedOrigin_OldStatus";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "TicketStatusChangedOrigin_NewStatus";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "NewAssignee_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "OldAssignee_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "NewCategory_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "OldCategory_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "Ticket_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "NewPriority_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "OldPriority_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "NewRequester_Id";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP COLUMN "OldRequester_Id";
-- 201707101114396_AddDefaultEventOriginForExistingTicketMetricEvents
INSERT INTO helpdesk."TicketMetricEventOrigins"("Id", "EventOriginType", "Discriminator")
                    SELECT '719a0f73-ca33-43f9-be07-d3174827a5ae', 0, 'NullEventOrigin'
                    WHERE NOT EXISTS (SELECT 1 FROM helpdesk."TicketMetricEventOrigins" WHERE "Id"='719a0f73-ca33-43f9-be07-d3174827a5ae');

                UPDATE helpdesk."TicketMetricEvents"
                     SET "EventOrigin_Id"='719a0f73-ca33-43f9-be07-d3174827a5ae';
-- 201707241031168_AddWeekDayWorkAndFreeWorkDayInUtc
DROP INDEX IF EXISTS "helpdesk"."FreeWorkDays_IX_Date";
ALTER TABLE "helpdesk"."FreeWorkDays" ADD "StartDate" timestamp NOT NULL DEFAULT CAST('0001-01-01 00:00:00.000000' AS timestamp);
ALTER TABLE "helpdesk"."FreeWorkDays" ADD "EndDate" timestamp NOT NULL DEFAULT CAST('0001-01-01 00:00:00.000000' AS timestamp);
ALTER TABLE "helpdesk"."FreeWorkDays" ADD "ToLocalTimeOffset" interval NOT NULL DEFAULT CAST('0 microseconds' AS interval);
ALTER TABLE "helpdesk"."WeekDayWorkHours" ADD "DayOfStart" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."WeekDayWorkHours" ADD "DayOfEnd" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."WeekDayWorkHours" ADD "ToLocalTimeOffset" interval NOT NULL DEFAULT CAST('0 microseconds' AS interval);
CREATE INDEX "FreeWorkDays_IX_SingleFreeWorkDayStart" ON "helpdesk"."FreeWorkDays" ("StartDate");
CREATE INDEX "FreeWorkDays_IX_SingleFreeWorkDayEnd" ON "helpdesk"."FreeWorkDays" ("EndDate");
UPDATE helpdesk."FreeWorkDays" SET "StartDate" = "Date", "EndDate" = "Date" + interval '1 day';
UPDATE helpdesk."WeekDayWorkHours" SET "DayOfStart" = "Type", "DayOfEnd" = "Type";
ALTER TABLE "helpdesk"."FreeWorkDays" DROP COLUMN "Date";
ALTER TABLE "helpdesk"."WeekDayWorkHours" DROP COLUMN "Type";
-- 201708100801519_RenameTypoInMetricTable
ALTER TABLE "helpdesk"."Metrics" RENAME COLUMN "UseWokringHours" TO "UseWorkingHours";
ALTER TABLE "helpdesk"."Metrics" ALTER COLUMN "UseWorkingHours" TYPE bool USING CAST("UseWorkingHours" AS bool);
ALTER TABLE "helpdesk"."Metrics" ALTER COLUMN "UseWorkingHours" SET NOT NULL;
ALTER TABLE "helpdesk"."Metrics" ALTER COLUMN "UseWorkingHours" SET DEFAULT FALSE;
-- 201708240839262_ChangeUserGroupIdToCodeGeneration
ALTER TABLE "helpdesk"."UserGroups" ALTER COLUMN "Id" TYPE int4 USING CAST("Id" AS int4);
ALTER TABLE "helpdesk"."UserGroups" ALTER COLUMN "Id" SET NOT NULL;
ALTER TABLE "helpdesk"."UserGroups" ALTER COLUMN "Id" DROP DEFAULT;
-- 201708241353248_MoveMetricNameAndDescriptionToSLATable
ALTER TABLE "helpdesk"."ServiceLevelAgreements" ADD "Name" text;
ALTER TABLE "helpdesk"."ServiceLevelAgreements" ADD "Description" text;
UPDATE helpdesk."ServiceLevelAgreements" AS s SET "Name" = m."Name", "Description" = m."Description" FROM helpdesk."Metrics" AS m WHERE m."ServiceLevelAgreement_Id" = s."Id";
ALTER TABLE "helpdesk"."Metrics" DROP COLUMN "Name";
ALTER TABLE "helpdesk"."Metrics" DROP COLUMN "Description";
-- 201708301251115_RemoveOldAbsencesView
UPDATE helpdesk."CacheEntries"
                   set "Value"= '{"LastCheck":"' || 
		                cast((SELECT date("AbsenceStartDate" - interval '1 day')
			                FROM helpdesk."OngoingAbsences"
			                ORDER BY  "AbsenceStartDate" limit 1) as text)
		                || 'T00:00:00.0000000Z"}'
                 WHERE "Id" = 'AbsenceWatcherCache'
                 and exists ( SELECT 1
                                FROM helpdesk."OngoingAbsences"
                                ORDER BY  "AbsenceStartDate" limit 1
                );

            DELETE
                FROM helpdesk."ViewConditions"
                WHERE "Id" IN 
                    (SELECT VC."Id"
                    FROM helpdesk."ViewConditions" VC
                    JOIN helpdesk."Views" V
                        ON V."Id" = VC."View_Conditions_Id"
                    WHERE V."ViewType" = 5);
    
                DELETE
                FROM helpdesk."Views"
                WHERE "Id" IN 
                    (SELECT "Id"
                    FROM helpdesk."Views"
                    WHERE "ViewType" = 5 );
-- 201708311401179_RemoveOldAssigneToMeViews
INSERT INTO helpdesk."TicketAssignmentsViewCondition"( "ViewConditions.Id", "Users.Id")
					SELECT VC."Id" AS "ViewConditions.Id",
							 V."UserCustomFiltering_Id" AS "Users.Id"
					FROM helpdesk."ViewConditions" VC
					JOIN helpdesk."Views" V
						ON VC."View_Conditions_Id" = V."Id"
					WHERE V."ViewType" = 2;
-- 201709281117312_RemoveOldTicketDateFilters
DELETE
                  FROM helpdesk."Filters"
                  WHERE "Discriminator" = 'TicketDateFilter';
-- 201710241143057_FixMissingMetricOverRunEvents
with brokenTicketMetrics as (
SELECT  brokenTicketMetrics."Ticket_Id", brokenTicketMetrics."Metric_Id"
FROM 
    (SELECT metricEvents."Metric_Id",
         metricEvents."Ticket_Id"
    FROM helpdesk."TicketMetricEvents" metricEvents
    GROUP BY  metricEvents."Metric_Id", metricEvents."Ticket_Id"
    ORDER BY  metricEvents."Metric_Id" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "Type" = 2 )
        AND EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "TransgressionTime" > '00:00:00' )
            
UNION                    
SELECT  brokenTicketMetrics."Ticket_Id", brokenTicketMetrics."Metric_Id"
FROM 
    (SELECT metricEvents."Metric_Id",
         metricEvents."Ticket_Id"
    FROM helpdesk."TicketMetricEvents" metricEvents
    GROUP BY  metricEvents."Metric_Id", metricEvents."Ticket_Id"
    ORDER BY  metricEvents."Metric_Id" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "Type" = 2 )
        AND EXISTS 
    (
    select *       
		from ( 
		SELECT *
		    FROM helpdesk."TicketMetricEvents"
		    Where brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
		        order by "CreationDate" desc
		        limit 1) lastMetricEvent
		where "IsRunning" = true
		and "OverRunDate" is not null
		and "OverRunDate" < (now() at time zone 'utc')
    )
),
overRunDates as 
(
	WITH summary AS (
	    SELECT INNER_TME."Ticket_Id", 
	           INNER_TME."Metric_Id", 
	           INNER_TME."OverRunDate", 
	           ROW_NUMBER() OVER(PARTITION BY INNER_TME."Ticket_Id",  INNER_TME."Metric_Id"
	                                 ORDER BY INNER_TME."CreationDate" DESC) AS rk
	      FROM helpdesk."TicketMetricEvents" INNER_TME
	    join brokenTicketMetrics BTM
	    on BTM."Ticket_Id" = INNER_TME."Ticket_Id"
		AND BTM."Metric_Id" = INNER_TME."Metric_Id"
	    WHERE "IsRunning" = true
)
	SELECT s.*
	  FROM summary s
	 WHERE s.rk = 1     
)
INSERT INTO helpdesk."TicketMetricEvents"(
            "Id", "CreationDate", "Type", "Metric_Id", "Ticket_Id", "TransgressionTime", 
            "IsRunning", "OverRunDate", "EventOrigin_Id")
select uuid_in(md5(random()::text || now()::text)::cstring) as "Id", TME."OverRunDate" as "CreationDate", 2 as "Type",  ERR."Metric_Id", ERR."Ticket_Id", '00:00:00'::interval(6) as "TransgressionTime", true as "IsRunning", TME."OverRunDate", '719a0f73-ca33-43f9-be07-d3174827a5ae'::uuid as "EventOrigin_Id"
from brokenTicketMetrics ERR
join overRunDates TME
on TME."Metric_Id" =  ERR."Metric_Id"
and TME."Ticket_Id" = ERR."Ticket_Id";
with brokenTicketMetrics as (
SELECT  brokenTicketMetrics."Ticket_Id", brokenTicketMetrics."Metric_Id"
FROM 
    (SELECT metricEvents."Metric_Id",
         metricEvents."Ticket_Id"
    FROM helpdesk."TicketMetricEvents" metricEvents
    GROUP BY  metricEvents."Metric_Id", metricEvents."Ticket_Id"
    ORDER BY  metricEvents."Metric_Id" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "Type" = 2 )
        AND EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "TransgressionTime" > '00:00:00' )
            
UNION                    
SELECT  brokenTicketMetrics."Ticket_Id", brokenTicketMetrics."Metric_Id"
FROM 
    (SELECT metricEvents."Metric_Id",
         metricEvents."Ticket_Id"
    FROM helpdesk."TicketMetricEvents" metricEvents
    GROUP BY  metricEvents."Metric_Id", metricEvents."Ticket_Id"
    ORDER BY  metricEvents."Metric_Id" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk."TicketMetricEvents"
    WHERE brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
            AND "Type" = 2 )
        AND EXISTS 
    (
    select *       
		from ( 
		SELECT *
		    FROM helpdesk."TicketMetricEvents"
		    Where brokenTicketMetrics."Ticket_Id" = "Ticket_Id"
            AND brokenTicketMetrics."Metric_Id" ="Metric_Id"
		        order by "CreationDate" desc
		        limit 1) lastMetricEvent
		where "IsRunning" = true
		and "OverRunDate" is not null
		and "OverRunDate" < (now() at time zone 'utc')
    )
),
overRunDates as 
(
	WITH summary AS (
	    SELECT INNER_TME."Ticket_Id", 
	           INNER_TME."Metric_Id", 
	           INNER_TME."CreationDate" - "TransgressionTime" as "OverRunDate", 
	           ROW_NUMBER() OVER(PARTITION BY INNER_TME."Ticket_Id",  INNER_TME."Metric_Id"
	                                 ORDER BY INNER_TME."CreationDate" DESC) AS rk
	      FROM helpdesk."TicketMetricEvents" INNER_TME
	    join brokenTicketMetrics BTM
	    on BTM."Ticket_Id" = INNER_TME."Ticket_Id"
		AND BTM."Metric_Id" = INNER_TME."Metric_Id"
	    WHERE "IsRunning" = false
	    And "Type" = 6
)
	SELECT s.*
	  FROM summary s
	 WHERE s.rk = 1     
)
INSERT INTO helpdesk."TicketMetricEvents"(
            "Id", "CreationDate", "Type", "Metric_Id", "Ticket_Id", "TransgressionTime", 
            "IsRunning", "OverRunDate", "EventOrigin_Id")
select uuid_in(md5(random()::text || now()::text)::cstring) as "Id", TME."OverRunDate" as "CreationDate", 2 as "Type",  ERR."Metric_Id", ERR."Ticket_Id", '00:00:00'::interval(6) as "TransgressionTime", true as "IsRunning", TME."OverRunDate", '719a0f73-ca33-43f9-be07-d3174827a5ae'::uuid as "EventOrigin_Id"
from brokenTicketMetrics ERR
join overRunDates TME
on TME."Metric_Id" =  ERR."Metric_Id"
and TME."Ticket_Id" = ERR."Ticket_Id";
DELETE FROM helpdesk."Reports"
 WHERE "ReportType" >= 18;
-- 201710271329334_AddTicketDeletedOrigin
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD "TicketDeletedEvent_Id" uuid;
CREATE INDEX "TicketMetricEventOrigins_IX_TicketDeletedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketDeletedEvent_Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Tick" FOREIGN KEY ("TicketDeletedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
-- 201711091402558_CustomViewsWithMultipleArguments
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."ViewConditions"') AND attname IN ('TicketCategoryViewCondition_Argument_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."ViewConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."ViewConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."ViewConditions"') AND attname IN ('TicketPriorityViewCondition_Argument_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."ViewConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."ViewConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."ViewConditions"') AND attname IN ('TicketRelatedDeviceViewCondition_Argument_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."ViewConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."ViewConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."ViewConditions"') AND attname IN ('TicketRequesterViewCondition_Argument_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."ViewConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."ViewConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."ViewConditions_IX_Argument_Id";
DROP INDEX IF EXISTS "helpdesk"."ViewConditions_IX_Argument_Id1";
DROP INDEX IF EXISTS "helpdesk"."ViewConditions_IX_Argument_Id2";
DROP INDEX IF EXISTS "helpdesk"."ViewConditions_IX_Argument_Id3";
CREATE TABLE "helpdesk"."TicketCategoryViewCondition" ("ViewConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Categories.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.TicketCategoryViewCondition" PRIMARY KEY ("ViewConditions.Id", "Categories.Id"));
CREATE INDEX "TicketCategoryViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketCategoryViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketCategoryViewCondition_IX_Categories.Id" ON "helpdesk"."TicketCategoryViewCondition" ("Categories.Id");
CREATE TABLE "helpdesk"."TicketPriorityViewCondition" ("ViewConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Priorities.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.TicketPriorityViewCondition" PRIMARY KEY ("ViewConditions.Id", "Priorities.Id"));
CREATE INDEX "TicketPriorityViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketPriorityViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketPriorityViewCondition_IX_Priorities.Id" ON "helpdesk"."TicketPriorityViewCondition" ("Priorities.Id");
CREATE TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ("ViewConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Devices.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.TicketRelatedDeviceViewCondition" PRIMARY KEY ("ViewConditions.Id", "Devices.Id"));
CREATE INDEX "TicketRelatedDeviceViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRelatedDeviceViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRelatedDeviceViewCondition_IX_Devices.Id" ON "helpdesk"."TicketRelatedDeviceViewCondition" ("Devices.Id");
CREATE TABLE "helpdesk"."TicketRequesterViewCondition" ("ViewConditions.Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "Users.Id" int4 NOT NULL DEFAULT 0, CONSTRAINT "PK_helpdesk.TicketRequesterViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE INDEX "TicketRequesterViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRequesterViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRequesterViewCondition_IX_Users.Id" ON "helpdesk"."TicketRequesterViewCondition" ("Users.Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketStatusViewCondition_StatusAsString" text;
INSERT INTO helpdesk."TicketRelatedDeviceViewCondition"
                    SELECT VC."Id" as "ViewConditions.Id", 
                          VC."TicketRelatedDeviceViewCondition_Argument_Id" as "Devices.Id"
                      FROM helpdesk."ViewConditions" VC
                      JOIN helpdesk."Views" V
                      On VC."View_Conditions_Id" = V."Id"
                      WHERE V."ViewType" = 0 and VC."TicketRelatedDeviceViewCondition_Argument_Id" is not null
                      AND VC."Discriminator" = 'TicketRelatedDeviceViewCondition';
INSERT INTO helpdesk."TicketCategoryViewCondition"
                SELECT VC."Id" as "ViewConditions.Id", 
                      VC."TicketCategoryViewCondition_Argument_Id" as "Categories.Id"
                  FROM helpdesk."ViewConditions" VC
                  JOIN helpdesk."Views" V
                  On VC."View_Conditions_Id" = V."Id"
                  WHERE V."ViewType" = 0 and VC."TicketCategoryViewCondition_Argument_Id" is not null
                  AND VC."Discriminator" = 'TicketCategoryViewCondition';
INSERT INTO helpdesk."TicketRequesterViewCondition"
                    SELECT VC."Id" as "ViewConditions.Id", 
                          VC."TicketRequesterViewCondition_Argument_Id" as "Users.Id"
                      FROM helpdesk."ViewConditions" VC
                      JOIN helpdesk."Views" V
                      On VC."View_Conditions_Id" = V."Id"
                      WHERE V."ViewType" = 0 and VC."TicketRequesterViewCondition_Argument_Id" is not null
                      AND VC."Discriminator" = 'TicketRequesterViewCondition';
INSERT INTO helpdesk."TicketPriorityViewCondition"
                    SELECT VC."Id" as "ViewConditions.Id", 
                          VC."TicketPriorityViewCondition_Argument_Id" as "Priorities.Id"
                      FROM helpdesk."ViewConditions" VC
                      JOIN helpdesk."Views" V
                      On VC."View_Conditions_Id" = V."Id"
                      WHERE V."ViewType" = 0 and VC."TicketPriorityViewCondition_Argument_Id" is not null
                      AND VC."Discriminator" = 'TicketPriorityViewCondition';
UPDATE helpdesk."ViewConditions" SET
                        "TicketStatusViewCondition_StatusAsString" = "TicketStatusViewCondition_Argument"
                    WHERE "Discriminator" = 'TicketStatusViewCondition';
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketStatusViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketCategoryViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketPriorityViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketRelatedDeviceViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "TicketRequesterViewCondition_Argument_Id";
ALTER TABLE "helpdesk"."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id");
ALTER TABLE "helpdesk"."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.Categories_Cat" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id");
ALTER TABLE "helpdesk"."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.Priorities_Pri" FOREIGN KEY ("Priorities.Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.ViewCondi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id");
ALTER TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D" FOREIGN KEY ("Devices.Id") REFERENCES "helpdesk"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketRequesterViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.ViewCondition" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id");
ALTER TABLE "helpdesk"."TicketRequesterViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I" FOREIGN KEY ("Users.Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201711091404381_AddRelationDateViews
ALTER TABLE "helpdesk"."ViewConditions" ADD "DaysSinceTicketCreationDateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "DaysSinceTicketCreationDateViewCondition_Argument" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "DaysSinceTicketLastUpdateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "DaysSinceTicketLastUpdateViewCondition_Argument" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "HoursSinceTicketCreationDateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "HoursSinceTicketCreationDateViewCondition_Argument" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "HoursSinceTicketLastUpdateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "HoursSinceTicketLastUpdateViewCondition_Argument" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "MinutesSinceTicketCreationDateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "MinutesSinceTicketCreationDateViewCondition_Argument" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "MinutesSinceTicketLastUpdateViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "MinutesSinceTicketLastUpdateViewCondition_Argument" int4;
-- 201711091405438_AddAutomationUserGroupConditions
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeGroupChangedCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeGroupCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "RequesterGroupChangedCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "RequesterGroupCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeGroupChangedCondition_Argument_Id" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AssigneeGroupCondition_Argument_Id" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "RequesterGroupChangedCondition_Argument_Id" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "RequesterGroupCondition_Argument_Id" int4;
CREATE INDEX "AutomationConditions_IX_Argument_Id11" ON "helpdesk"."AutomationConditions" ("AssigneeGroupChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id12" ON "helpdesk"."AutomationConditions" ("AssigneeGroupCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id13" ON "helpdesk"."AutomationConditions" ("RequesterGroupChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id14" ON "helpdesk"."AutomationConditions" ("RequesterGroupCondition_Argument_Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id" FOREIGN KEY ("AssigneeGroupChangedCondition_Argument_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id" FOREIGN KEY ("AssigneeGroupCondition_Argument_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id" FOREIGN KEY ("RequesterGroupChangedCondition_Argument_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_RequesterGroupCondition_Argument_Id" FOREIGN KEY ("RequesterGroupCondition_Argument_Id") REFERENCES "helpdesk"."UserGroups" ("Id");
-- 201711091407204_RefactorOfCustomViewsRelativeDates
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "DaysSinceTicketCreationDateViewCondition_Operator" TO "TicketCreationWithinRangeViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" RENAME COLUMN "DaysSinceTicketCreationDateViewCondition_Argument" TO "TicketCreationWithinRangeViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "DaysSinceTicketLastUpdateViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "DaysSinceTicketLastUpdateViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "HoursSinceTicketCreationDateViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "HoursSinceTicketCreationDateViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "HoursSinceTicketLastUpdateViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "HoursSinceTicketLastUpdateViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "MinutesSinceTicketCreationDateViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "MinutesSinceTicketCreationDateViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "MinutesSinceTicketLastUpdateViewCondition_Operator";
ALTER TABLE "helpdesk"."ViewConditions" DROP COLUMN "MinutesSinceTicketLastUpdateViewCondition_Argument";
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketLastUpdateWithinRangeViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketLastUpdateWithinRangeViewCondition_Argument" int4;
-- 201711141109133_AddUserGroupsViewConditions
CREATE TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ("ViewConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssigneeGroupViewCondition" PRIMARY KEY ("ViewConditions.Id", "UserGroups.Id"));
CREATE INDEX "TicketAssigneeGroupViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketAssigneeGroupViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketAssigneeGroupViewCondition_IX_UserGroups.Id" ON "helpdesk"."TicketAssigneeGroupViewCondition" ("UserGroups.Id");
CREATE TABLE "helpdesk"."TicketRequesterGroupViewCondition" ("ViewConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRequesterGroupViewCondition" PRIMARY KEY ("ViewConditions.Id", "UserGroups.Id"));
CREATE INDEX "TicketRequesterGroupViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRequesterGroupViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRequesterGroupViewCondition_IX_UserGroups.Id" ON "helpdesk"."TicketRequesterGroupViewCondition" ("UserGroups.Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketAssigneeGroupViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketRequesterGroupViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.ViewCondi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup" FOREIGN KEY ("UserGroups.Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.ViewCond" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou" FOREIGN KEY ("UserGroups.Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
-- 201711141415399_AddUserAllGroupsView

            CREATE OR REPLACE VIEW helpdesk."UserAllGroups" AS
                WITH RECURSIVE groups AS(
                   SELECT "User_Id", "UserGroup_Id" FROM helpdesk."UserUserGroups"
                ),
                 nestedGroups AS(
                	SELECT gr1."User_Id",  ugug."UserGroup_Id1" AS "UserGroup_Id" FROM helpdesk."UserGroupUserGroups" ugug
                	INNER JOIN groups gr1 ON gr1."UserGroup_Id" = ugug."UserGroup_Id"
                	UNION 
                	SELECT ng."User_Id", ugug1."UserGroup_Id1" FROM nestedGroups ng
                	INNER JOIN  helpdesk."UserGroupUserGroups" ugug1 ON ugug1."UserGroup_Id" = ng."UserGroup_Id"
                )
                SELECT "User_Id", "UserGroup_Id"
                FROM nestedGroups
                UNION SELECT "User_Id", "UserGroup_Id" FROM groups;
-- 201711151034503_AddFlagToCommentIfItIsMadeByAdminOrAgent
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCommentAddedEvent_ByAdminOrAgent" bool;

            UPDATE helpdesk."TicketEvents"
            SET "TicketCommentAddedEvent_ByAdminOrAgent" = false
            WHERE "Discriminator" = 'TicketCommentAddedEvent';

            UPDATE helpdesk."TicketEvents"
            SET "TicketCommentAddedEvent_ByAdminOrAgent" = true
            WHERE "Discriminator" = 'TicketCommentAddedEvent'
            AND EXISTS (
            SELECT "Id" FROM helpdesk."Users" 
            Where "UserRole" > 0
            AND "Id" = "User_Id" );
-- 201801040822577_AddGlobalViews
CREATE TABLE "helpdesk"."GlobalViewsAggregations" ("Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), CONSTRAINT "PK_helpdesk.GlobalViewsAggregations" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."GlobalUserViews" ("Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "User_Id" int4 NOT NULL DEFAULT 0, "View_Id" uuid NOT NULL DEFAULT CAST('00000000-0000-0000-0000-000000000000' AS uuid), "GlobalViewsAggregation_Id" uuid, CONSTRAINT "PK_helpdesk.GlobalUserViews" PRIMARY KEY ("Id"));
CREATE INDEX "GlobalUserViews_IX_User_Id" ON "helpdesk"."GlobalUserViews" ("User_Id");
CREATE INDEX "GlobalUserViews_IX_View_Id" ON "helpdesk"."GlobalUserViews" ("View_Id");
CREATE INDEX "GlobalUserViews_IX_GlobalViewsAggregation_Id" ON "helpdesk"."GlobalUserViews" ("GlobalViewsAggregation_Id");
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Views_View_Id" FOREIGN KEY ("View_Id") REFERENCES "helpdesk"."Views" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.GlobalViewsAggregations_Gl" FOREIGN KEY ("GlobalViewsAggregation_Id") REFERENCES "helpdesk"."GlobalViewsAggregations" ("Id");
-- 201801040930150_MakeUserCustomFilteringOptional
DROP INDEX IF EXISTS "helpdesk"."Views_IX_UserCustomFiltering_Id";
ALTER TABLE "helpdesk"."Views" ALTER COLUMN "UserCustomFiltering_Id" TYPE int4 USING CAST("UserCustomFiltering_Id" AS int4);
ALTER TABLE "helpdesk"."Views" ALTER COLUMN "UserCustomFiltering_Id" DROP NOT NULL;
ALTER TABLE "helpdesk"."Views" ALTER COLUMN "UserCustomFiltering_Id" DROP DEFAULT;
CREATE INDEX "Views_IX_UserCustomFiltering_Id" ON "helpdesk"."Views" ("UserCustomFiltering_Id");
-- 201801041102474_GlobalViewCascadeDelete
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."GlobalUserViews"') AND attname IN ('GlobalViewsAggregation_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."GlobalUserViews"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."GlobalUserViews" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."GlobalUserViews_IX_GlobalViewsAggregation_Id";
ALTER TABLE "helpdesk"."GlobalUserViews" ALTER COLUMN "GlobalViewsAggregation_Id" TYPE uuid USING CAST("GlobalViewsAggregation_Id" AS uuid);
ALTER TABLE "helpdesk"."GlobalUserViews" ALTER COLUMN "GlobalViewsAggregation_Id" SET NOT NULL;
ALTER TABLE "helpdesk"."GlobalUserViews" ALTER COLUMN "GlobalViewsAggregation_Id" DROP DEFAULT;
CREATE INDEX "GlobalUserViews_IX_GlobalViewsAggregation_Id" ON "helpdesk"."GlobalUserViews" ("GlobalViewsAggregation_Id");
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.GlobalViewsAggregations_Gl" FOREIGN KEY ("GlobalViewsAggregation_Id") REFERENCES "helpdesk"."GlobalViewsAggregations" ("Id") ON DELETE CASCADE;
-- 201801290842331_RemoveSoftDeleteFromFile
ALTER TABLE "helpdesk"."Files" DROP COLUMN "Deleted";
-- 201802061506338_AddSlaEmailStamps
ALTER TABLE "helpdesk"."EmailStamps" DROP CONSTRAINT IF EXISTS "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id";
ALTER TABLE "helpdesk"."EmailStamps" ADD "Metric_Id" uuid;
ALTER TABLE "helpdesk"."EmailStamps" ADD "Ticket_Id1" uuid;
CREATE INDEX "EmailStamps_IX_Metric_Id" ON "helpdesk"."EmailStamps" ("Metric_Id");
CREATE INDEX "EmailStamps_IX_Ticket_Id1" ON "helpdesk"."EmailStamps" ("Ticket_Id1");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id1" FOREIGN KEY ("Ticket_Id1") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
-- 201805251521192_TicketEventsAddedWatcherFields
ALTER TABLE "helpdesk"."TicketEvents" ADD "Watcher_Id" int4;
CREATE INDEX "TicketEvents_IX_Watcher_Id" ON "helpdesk"."TicketEvents" ("Watcher_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id" FOREIGN KEY ("Watcher_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201806181159263_CustomFieldFormTable
-- CustomFieldForms as the later migrations and the model continue from it; as written with the columns of another version (Disabled, Id, TicketFieldsJson, Title).
CREATE TABLE "helpdesk"."CustomFieldForms" ("Id" uuid NOT NULL, "Name" varchar(100) NOT NULL, "CustomFields" text NOT NULL, "IsDeleted" bool NOT NULL, CONSTRAINT "PK_helpdesk.CustomFieldForms" PRIMARY KEY ("Id"));
ALTER TABLE "helpdesk"."Categories" ADD "CustomFieldForm_Id" uuid;
CREATE INDEX "Categories_IX_CustomFieldForm_Id" ON "helpdesk"."Categories" ("CustomFieldForm_Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.CustomFieldForms_CustomFieldFor" FOREIGN KEY ("CustomFieldForm_Id") REFERENCES "helpdesk"."CustomFieldForms" ("Id");
-- 201806291121450_CustomFieldColumnInTicket
ALTER TABLE "helpdesk"."Tickets" ADD "CustomFields" text;
-- 201807160859492_AddedCreatorAndLastUpdateFieldsInCustomFields
ALTER TABLE "helpdesk"."CustomFieldForms" ADD "LastUpdate" timestamp NOT NULL DEFAULT '0001-01-01 00:00:00'::timestamp without time zone;
ALTER TABLE "helpdesk"."CustomFieldForms" ADD "Creator_Id" int4;
CREATE INDEX "CustomFieldForms_IX_Creator_Id" ON "helpdesk"."CustomFieldForms" ("Creator_Id");
ALTER TABLE "helpdesk"."CustomFieldForms" ADD CONSTRAINT "FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "helpdesk"."Users" ("Id");
-- 201808070617401_AssignGlobalViewsToAgents

DO
$$
DECLARE 
	_GlobalViewAggregationRecord RECORD; 
	_UserRecord RECORD;
	_view_Id UUID;
	_new_ViewId UUID;
    _order INTEGER;
begin 
	---- foreach agent 
	FOR _UserRecord IN 
		SELECT *
        FROM helpdesk."Users"
        WHERE NOT "Deleted" AND "UserRole"=1
		LOOP
			--- get globalview aggregations 
			FOR _GlobalViewAggregationRecord IN 
			SELECT * FROM helpdesk."GlobalViewsAggregations"  
			LOOP 
				---- clone View Entry
				SELECT "View_Id" FROM helpdesk."GlobalUserViews" WHERE "GlobalViewsAggregation_Id" = _GlobalViewAggregationRecord."Id" LIMIT 1 INTO _view_Id;			
				IF _view_Id IS NOT NULL THEN	
                    SELECT uuid_generate_v4() INTO _new_ViewId; 
				
                    SELECT 
					      COALESCE(MAX(o)+1,0) 
					
					FROM 
					(
						SELECT "Order" As o FROM helpdesk."GlobalUserViews" guv
						LEFT JOIN helpdesk."Views" v ON v."Id" = guv."View_Id" 
					    WHERE "User_Id" = _UserRecord."Id" and v."Id" is not null
					    UNION 
					    SELECT "Order" from helpdesk."Views" 
					    WHERE "UserCustomFiltering_Id" = _UserRecord."Id"
				    ) views INTO _order;
					    
				
				    INSERT INTO helpdesk."Views"(
					    "Id", "ViewType", "Name", "Order", "Show", "UserCustomFiltering_Id")
					    SELECT _new_ViewId, "ViewType", "Name", _order, "Show", "UserCustomFiltering_Id"
					    FROM helpdesk."Views" WHERE "Id" = _view_Id;
				    ---- clone ViewConditions entries
				    INSERT INTO helpdesk."ViewConditions"(
					        "Id", "TicketAssigneeViewCondition_Operator", "TicketCategoryViewCondition_Operator", 
					        "TicketCreationDateViewCondition_Operator", "TicketCreationDateViewCondition_Argument", 
					        "TicketDisplayIdViewCondition_Operator", "TicketDisplayIdViewCondition_Argument", 
					        "TicketLastUpdateViewCondition_Operator", "TicketLastUpdateViewCondition_Argument", 
					        "TicketPriorityViewCondition_Operator", "TicketRelatedDeviceViewCondition_Operator", 
					        "TicketRequesterViewCondition_Operator", "TicketStatusViewCondition_Operator", 
					        "TicketSubjectViewCondition_Operator", "TicketSubjectViewCondition_CommaSeparatedStrings", 
					        "Discriminator", "View_Conditions_Id", "TicketStatusViewCondition_StatusAsString", 
					        "TicketCreationWithinRangeViewCondition_Operator", "TicketCreationWithinRangeViewCondition_Argument", 
					        "TicketLastUpdateWithinRangeViewCondition_Operator", "TicketLastUpdateWithinRangeViewCondition_Argument", 
					        "TicketAssigneeGroupViewCondition_Operator", "TicketRequesterGroupViewCondition_Operator")
				    SELECT  uuid_generate_v4(), "TicketAssigneeViewCondition_Operator", "TicketCategoryViewCondition_Operator", 
					           "TicketCreationDateViewCondition_Operator", "TicketCreationDateViewCondition_Argument", 
					           "TicketDisplayIdViewCondition_Operator", "TicketDisplayIdViewCondition_Argument", 
					           "TicketLastUpdateViewCondition_Operator", "TicketLastUpdateViewCondition_Argument", 
					           "TicketPriorityViewCondition_Operator", "TicketRelatedDeviceViewCondition_Operator", 
					           "TicketRequesterViewCondition_Operator", "TicketStatusViewCondition_Operator", 
					           "TicketSubjectViewCondition_Operator", "TicketSubjectViewCondition_CommaSeparatedStrings", 
					           "Discriminator", _new_ViewId, "TicketStatusViewCondition_StatusAsString", 
					           "TicketCreationWithinRangeViewCondition_Operator", "TicketCreationWithinRangeViewCondition_Argument", 
					           "TicketLastUpdateWithinRangeViewCondition_Operator", "TicketLastUpdateWithinRangeViewCondition_Argument", 
					           "TicketAssigneeGroupViewCondition_Operator", "TicketRequesterGroupViewCondition_Operator"
				    FROM helpdesk."ViewConditions" WHERE "View_Conditions_Id" = _view_Id; 
				    ---- assign crated view to agent 
				    INSERT INTO helpdesk."GlobalUserViews"(
					    "Id", "User_Id", "View_Id", "GlobalViewsAggregation_Id")
					    VALUES (uuid_generate_v4() , _UserRecord."Id", _new_ViewId, _GlobalViewAggregationRecord."Id" );
                END IF;								                                        
		END LOOP;
	END LOOP;	
END$$;
-- 201904041209526_AddedChatPermissionToUser
ALTER TABLE "helpdesk"."Users" ADD "ChatPermission" int4 NOT NULL DEFAULT 0;
-- 201904110820164_FieldMergeReasonDescriptionAdded
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketMergedWithAnotherEvent_MergeReasonDescription" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketMergedWithThisEvent_MergeReasonDescription" text;
-- 201904230851098_SqlToRemoveAssigneFilterIfUserIsNoAssignee

            DELETE FROM helpdesk."Filters" 
            WHERE "Id" IN
            (
                SELECT DISTINCT filters."Id"
                FROM  helpdesk."Filters" as filters
                LEFT JOIN helpdesk."Tickets" as tickets ON filters."Assignee_Id" = tickets."Assignee_Id"
                WHERE filters."Discriminator" = 'TicketAssigneeFilter' and tickets."Assignee_Id" is null
            );
-- 201905101229359_SqlToRemoveAssigneeFilterWhenUserHasOnlyDeletedTickets

                WITH groupedTickets AS (SELECT count(*), tickets."Deleted", tickets."Assignee_Id"
                FROM helpdesk."Tickets" AS tickets
                GROUP BY  tickets."Assignee_Id", tickets."Deleted")

                DELETE FROM helpdesk."Filters" WHERE "Id" IN (
                    SELECT filters."Id" FROM(
                        SELECT "Assignee_Id",
                            COALESCE((SELECT "count" 
                                        FROM groupedTickets AS cs 
                                        WHERE cs."Deleted" = true AND cs."Assignee_Id" = groupedTicketsQuery."Assignee_Id"), 0) 
                                            AS deleted,
                            COALESCE((SELECT "count" 
                                        FROM groupedTickets as cs 
                                        WHERE cs."Deleted" = false AND cs."Assignee_Id" = groupedTicketsQuery."Assignee_Id"), 0) 
                                            AS existing
                    FROM groupedTickets groupedTicketsQuery) AS filterIds
                    LEFT JOIN helpdesk."Filters" AS filters
                ON filters."Assignee_Id" = filterIds."Assignee_Id"
                WHERE filterIds."deleted" > 0 AND filterIds."existing" = 0 AND filters."Id" IS NOT NULL);
-- 201905131047048_AddMergedFieldToUser
ALTER TABLE "helpdesk"."Users" ADD "Merged" bool NOT NULL DEFAULT FALSE;
-- 201907230935592_AddCategoryFolderTable
CREATE TABLE "helpdesk"."CategoryFolders" ("Id" uuid NOT NULL, "Name" text NOT NULL, "Deleted" bool NOT NULL, "Order" int4 NOT NULL DEFAULT 0, "Parent_Id" uuid, CONSTRAINT "PK_helpdesk.CategoryFolders" PRIMARY KEY ("Id"));
CREATE INDEX "CategoryFolders_IX_Parent_Id" ON "helpdesk"."CategoryFolders" ("Parent_Id");
ALTER TABLE "helpdesk"."Categories" ADD "Order" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."Categories" ADD "CategoryFolder_Id" uuid;
CREATE INDEX "Categories_IX_CategoryFolder_Id" ON "helpdesk"."Categories" ("CategoryFolder_Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.CategoryFolders_CategoryFolder_" FOREIGN KEY ("CategoryFolder_Id") REFERENCES "helpdesk"."CategoryFolders" ("Id");
ALTER TABLE "helpdesk"."CategoryFolders" ADD CONSTRAINT "FK_helpdesk.CategoryFolders_helpdesk.CategoryFolders_Parent_Id" FOREIGN KEY ("Parent_Id") REFERENCES "helpdesk"."CategoryFolders" ("Id");
-- 201907230939378_MigrateLabelsToCategoryFoldersAndSetOrder

            INSERT INTO helpdesk."CategoryFolders"
            SELECT lab."Id", lab."Name", lab."Deleted", row_number() OVER (ORDER BY lab."Name") - 1 as rnum, null
            FROM helpdesk."Labels" as lab
            ORDER BY lab."Name";

            UPDATE helpdesk."Categories" AS cat
            SET "Order" = tmp.Rnum
            FROM
                (SELECT  "Id", row_number() OVER (PARTITION BY "Label_Id" ORDER BY "Label_Id", "Name") - 1 as Rnum
                FROM helpdesk."Categories"
                WHERE "Deleted" = false
            ORDER BY "Label_Id") AS tmp
            WHERE tmp."Id" = cat."Id";

            WITH max_order AS(
		        SELECT COALESCE(MAX("Order"), -1)
                FROM helpdesk."CategoryFolders"
            )

            UPDATE helpdesk."Categories" AS cat
            SET "Order" = tmp.Rnum
                FROM
                (SELECT  "Id", row_number() OVER (ORDER BY "Label_Id", "Name") + (SELECT * FROM max_order)  as Rnum
                FROM helpdesk."Categories"
            WHERE "Deleted" = false AND
                "Label_Id" is null
            ORDER BY "Label_Id") AS tmp
            WHERE tmp."Id" = cat."Id";

            UPDATE helpdesk."Categories"
            SET "CategoryFolder_Id" = "Label_Id"
            WHERE "Deleted" = false;
-- 201911071202536_DeleteCachedSlaInClosedTicketsAssigneesAndSlaCourseAssigneesReports
DELETE FROM helpdesk."Reports" WHERE "ReportType" IN (22,28);
-- 202001141413395_AddBgAndLtCollation

            DO
            $do$
            BEGIN
            IF NOT EXISTS (SELECT * FROM pg_collation where collname = 'Bg') THEN
                CREATE COLLATION "helpdesk"."Bg" (LOCALE='Bulgarian_Bulgaria');
            END IF;
            END;
            $do$;

            DO
            $do$
            BEGIN
            IF NOT EXISTS (SELECT * FROM pg_collation where collname = 'Lt') THEN
                CREATE COLLATION "helpdesk"."Lt" (LOCALE='Lithuanian_Lithuania');
            END IF;
            END;
            $do$;

            DO
            $do$
            BEGIN
            IF NOT EXISTS (SELECT * FROM pg_collation where collname = 'Pt') THEN
                CREATE COLLATION "helpdesk"."Pt" (LOCALE='Portuguese_Brazil');
            END IF;
            END;
            $do$;
-- 202001221112498_CreateIndexesAndFunctionsForTicketArticlesAndChatSearch
CREATE EXTENSION IF NOT EXISTS pg_trgm;
CREATE OR REPLACE FUNCTION helpdesk."NormalizeText"(input text)
                    RETURNS text AS
                $BODY$
                BEGIN
                    RETURN  lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ''::text, 'g'::text));
                END;
                $BODY$
                    LANGUAGE plpgsql IMMUTABLE
                    COST 100;

                CREATE INDEX "Tickets_IX_Subject_Normalized"
                    ON helpdesk."Tickets"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Subject")));

                CREATE INDEX "Tickets_IX_Subject_Normalized_Trgm"
                    ON helpdesk."Tickets"
                USING gin
                    (helpdesk."NormalizeText"("Subject") gin_trgm_ops);

                CREATE INDEX "Tickets_IX_Description_Normalized"
                    ON helpdesk."Tickets"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Description")));

                CREATE INDEX "Tickets_IX_Description_Normalized_Trgm"
                    ON helpdesk."Tickets"
                USING gin
                    (helpdesk."NormalizeText"("Description") gin_trgm_ops);

                CREATE INDEX "Articles_IX_Content_Normalized"
                    ON helpdesk."Articles"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content")));

                CREATE INDEX "Articles_IX_Content_Normalized_Trgm"
                    ON helpdesk."Articles"
                USING gin
                    (helpdesk."NormalizeText"("Content") gin_trgm_ops);

                CREATE INDEX "Articles_IX_Title_Normalized"
                    ON helpdesk."Articles"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Title")));

                CREATE INDEX "Articles_IX_Title_Normalized_Trgm"
                    ON helpdesk."Articles"
                USING gin
                    (helpdesk."NormalizeText"("Title") gin_trgm_ops);

                CREATE INDEX "PrivateMessages_IX_Content_Normalized"
                    ON helpdesk."PrivateMessages"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content")))
                WHERE "Discriminator"::text = 'ConversationMessage'::text;

                   CREATE INDEX "PrivateMessages_IX_Content_Normalized_Trgm"
                       ON helpdesk."PrivateMessages"
                   USING gin
                       (helpdesk."NormalizeText"("Content") gin_trgm_ops)
                   WHERE "Discriminator"::text = 'ConversationMessage'::text;

                CREATE INDEX "RoomEvents_IX_Content_Normalized"
                    ON helpdesk."RoomEvents"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content")))
                WHERE "Discriminator"::text = 'MessageEvent'::text;

                   CREATE INDEX "RoomEvents_IX_Content_Normalized_Trgm"
                       ON helpdesk."RoomEvents"
                   USING gin
                       (helpdesk."NormalizeText"("Content") gin_trgm_ops)
                   WHERE "Discriminator"::text = 'MessageEvent'::text;
CREATE INDEX "Tickets_IX_DisplayId" ON "helpdesk"."Tickets" ("DisplayId");

                UPDATE helpdesk."HandlerEvents"  
                SET "Handled" = True 
                WHERE "Handled" IS FALSE AND 
                "Group"=1;
-- 202001221114185_AddTicketAndTicketEventsCreationDateIndex
CREATE INDEX "Tickets_IX_CreationDate" ON "helpdesk"."Tickets" ("CreationDate");
CREATE INDEX "TicketEvents_IX_CreationDate" ON "helpdesk"."TicketEvents" ("CreationDate");
-- 202001221115148_AddTicketEventDiscriminatorIndex
CREATE INDEX "TicketEvents_IX_Discriminator" ON "helpdesk"."TicketEvents" ("Discriminator");
-- 202003121229375_AddedNewTicketAssignment
CREATE EXTENSION IF NOT EXISTS "uuid-ossp";
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentCategories"') AND attname IN ('TicketAssignment_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentCategories"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentCategories" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentCategories"') AND attname IN ('Category_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentCategories"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentCategories" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND attname IN ('TicketAssignment_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentDepartments" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND attname IN ('Department_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentDepartments"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentDepartments" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentCategories_IX_TicketAssignment_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentCategories_IX_Category_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentDepartments_IX_TicketAssignment_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentDepartments_IX_Department_Id";
CREATE TABLE "helpdesk"."TicketAssignmentConditions" ("Id" uuid NOT NULL, "AssignmentDepartmentCondition" int4, "Discriminator" varchar(128) NOT NULL, "TicketAssignment_Id" uuid, CONSTRAINT "PK_helpdesk.TicketAssignmentConditions" PRIMARY KEY ("Id"));
CREATE INDEX "TicketAssignmentConditions_IX_TicketAssignment_Id" ON "helpdesk"."TicketAssignmentConditions" ("TicketAssignment_Id");
CREATE TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("RequesterUserGroupsTicketAssignmentCondition_Id" uuid NOT NULL, "UserGroup_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGro" PRIMARY KEY ("RequesterUserGroupsTicketAssignmentCondition_Id", "UserGroup_Id"));
CREATE INDEX "RequesterUserGroupsTicketAssignmentConditionUserGroups_IRUGTACI" ON "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("RequesterUserGroupsTicketAssignmentCondition_Id");
CREATE INDEX "RequesterUserGroupsTicketAssignmentConditionUserGroups_IUGID" ON "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("UserGroup_Id");
CREATE TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("Category_Id" uuid NOT NULL, "CategoryTicketAssignmentCondition_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.CategoryCategoryTicketAssignmentConditions" PRIMARY KEY ("Category_Id", "CategoryTicketAssignmentCondition_Id"));
CREATE INDEX "CategoryCategoryTicketAssignmentConditions_ICID" ON "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("Category_Id");
CREATE INDEX "CategoryCategoryTicketAssignmentConditions_ITACID" ON "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("CategoryTicketAssignmentCondition_Id");
CREATE TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("Department_Id" int4 NOT NULL, "DepartmentTicketAssignmentCondition_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.DepartmentDepartmentTicketAssignmentConditions" PRIMARY KEY ("Department_Id", "DepartmentTicketAssignmentCondition_Id"));
CREATE INDEX "DepartmentDepartmentTicketAssignmentConditions_IDID" ON "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("Department_Id");
CREATE INDEX "DepartmentDepartmentTicketAssignmentConditions_IDTACID" ON "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("DepartmentTicketAssignmentCondition_Id");
ALTER TABLE "helpdesk"."TicketAssignments" ADD "QuantifierTicketAssignment" int4 NOT NULL DEFAULT 1;
UPDATE helpdesk."TicketAssignments" SET "QuantifierTicketAssignment" = 0 WHERE "AssignmentCategoryCondition" = 1 and "AssignmentDepartmentCondition" = 5;
INSERT INTO "helpdesk"."TicketAssignmentConditions" 
                SELECT uuid_generate_v4(), null, 'CategoryTicketAssignmentCondition', "TicketAssignment_Id" 
                FROM helpdesk."TicketAssignmentCategories"
                GROUP BY "TicketAssignment_Id";
INSERT INTO "helpdesk"."CategoryCategoryTicketAssignmentConditions"
                SELECT tac."Category_Id", tacn."Id"
                FROM helpdesk."TicketAssignmentCategories" as tac
                LEFT JOIN "helpdesk"."TicketAssignmentConditions" as tacn
                on tac."TicketAssignment_Id" = tacn."TicketAssignment_Id";
INSERT INTO "helpdesk"."TicketAssignmentConditions"
                SELECT uuid_generate_v4(), 0, 'DepartmentTicketAssignmentCondition', ta."Id"
                FROM helpdesk."TicketAssignments" as ta
                WHERE ta."AssignmentDepartmentCondition" = 1;
INSERT INTO "helpdesk"."TicketAssignmentConditions"
                SELECT uuid_generate_v4(), 1, 'DepartmentTicketAssignmentCondition', ta."Id"
                FROM helpdesk."TicketAssignments" as ta
                WHERE ta."AssignmentDepartmentCondition" = 4;
INSERT INTO "helpdesk"."TicketAssignmentConditions"
                SELECT uuid_generate_v4(), 2, 'DepartmentTicketAssignmentCondition', ta."Id"
                FROM helpdesk."TicketAssignments" as ta
                WHERE ta."AssignmentDepartmentCondition" = 2;
INSERT INTO "helpdesk"."DepartmentDepartmentTicketAssignmentConditions"
                SELECT tad."Department_Id", tacn."Id"
                FROM helpdesk."TicketAssignmentDepartments" as tad
                LEFT JOIN "helpdesk"."TicketAssignmentConditions" as tacn
                on tad."TicketAssignment_Id" = tacn."TicketAssignment_Id"
                where tacn."AssignmentDepartmentCondition" = 2;
INSERT INTO "helpdesk"."TicketAssignmentConditions"
                SELECT uuid_generate_v4(), 3, 'DepartmentTicketAssignmentCondition', ta."Id"
                FROM helpdesk."TicketAssignments" as ta
                WHERE ta."AssignmentDepartmentCondition" = 6;
INSERT INTO "helpdesk"."DepartmentDepartmentTicketAssignmentConditions"
                SELECT tad."Department_Id", tacn."Id"
                FROM helpdesk."TicketAssignmentDepartments" as tad
                LEFT JOIN "helpdesk"."TicketAssignmentConditions" as tacn
                on tad."TicketAssignment_Id" = tacn."TicketAssignment_Id"
                where tacn."AssignmentDepartmentCondition" = 3;
ALTER TABLE "helpdesk"."TicketAssignments" DROP COLUMN "AssignmentCategoryCondition";
ALTER TABLE "helpdesk"."TicketAssignments" DROP COLUMN "AssignmentDepartmentCondition";
DROP TABLE "helpdesk"."TicketAssignmentCategories";
DROP TABLE "helpdesk"."TicketAssignmentDepartments";
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentConditions_helpdesk.TicketAssignmen" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id");
ALTER TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ADD CONSTRAINT "FKRUGTACID" FOREIGN KEY ("RequesterUserGroupsTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ADD CONSTRAINT "FKUGID" FOREIGN KEY ("UserGroup_Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ADD CONSTRAINT "FKCID" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ADD CONSTRAINT "FKTACID" FOREIGN KEY ("CategoryTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ADD CONSTRAINT "FKDID" FOREIGN KEY ("Department_Id") REFERENCES "helpdesk"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ADD CONSTRAINT "FKDTACID" FOREIGN KEY ("DepartmentTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
-- 202003180806330_RemoveDepartmentAndCategoryFiltersInTicketAssignment
delete from  helpdesk."Filters" where "Discriminator" 
                    in ('TicketAssignmentCategoryFilter', 'TicketAssignmentDepartmentFilter');
-- 202003250812519_AddedTicketVisibilitySettings
-- TicketVisibilityConditions as the later migrations and the model continue from it; as written with the columns of another version (ConditionType, Discriminator, Id, TicketVisibilitySettings_Id).
CREATE TABLE "helpdesk"."TicketVisibilitySettings" ("Id" uuid NOT NULL, "Mode" int4 NOT NULL, "Quantifier" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "User_Id" int4, CONSTRAINT "PK_helpdesk.TicketVisibilitySettings" PRIMARY KEY ("Id"));
CREATE INDEX "TicketVisibilitySettings_IX_User_Id" ON "helpdesk"."TicketVisibilitySettings" ("User_Id");
CREATE TABLE "helpdesk"."TicketVisibilityConditions" ("Id" uuid NOT NULL, "Operator" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "TicketVisibilitySettings_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketVisibilityConditions" PRIMARY KEY ("Id"));
CREATE INDEX "TicketVisibilityConditions_IX_TicketVisibilitySettings_Id" ON "helpdesk"."TicketVisibilityConditions" ("TicketVisibilitySettings_Id");
CREATE TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ("TicketCategoryVisibilityCondition_Id" uuid NOT NULL, "Category_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketCategoryVisibilityConditionCategories" PRIMARY KEY ("TicketCategoryVisibilityCondition_Id", "Category_Id"));
CREATE INDEX "TicketCategoryVisibilityConditionCategories_IX_TicketCategoryVi" ON "helpdesk"."TicketCategoryVisibilityConditionCategories" ("TicketCategoryVisibilityCondition_Id");
CREATE INDEX "TicketCategoryVisibilityConditionCategories_IX_Category_Id" ON "helpdesk"."TicketCategoryVisibilityConditionCategories" ("Category_Id");
CREATE TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("TicketRequesterGroupVisibilityCondition_Id" uuid NOT NULL, "UserGroup_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups" PRIMARY KEY ("TicketRequesterGroupVisibilityCondition_Id", "UserGroup_Id"));
CREATE INDEX "TicketRequesterGroupVisibilityConditionUserGroups_IX_TicketRequ" ON "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("TicketRequesterGroupVisibilityCondition_Id");
CREATE INDEX "TicketRequesterGroupVisibilityConditionUserGroups_IX_UserGroup_" ON "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("UserGroup_Id");
ALTER TABLE "helpdesk"."Absences" ADD "AccessToAbsentUserTickets" bool NOT NULL DEFAULT false;
CREATE INDEX "Tickets_IX_LastUpdateDate" ON "helpdesk"."Tickets" ("LastUpdateDate");
CREATE OR REPLACE VIEW helpdesk."OngoingAbsences" AS 
                 WITH RECURSIVE rec AS (
                         SELECT ab."Id",
                            ab."StartDate",
                            ab."EndDate",
                            ab."AbsentUser_Id",
                            ab."ReplacementUser_Id",
                            ab."AccessToAbsentUserTickets"
                           FROM helpdesk."Absences" ab
                             LEFT JOIN helpdesk."Absences" replacement ON ab."ReplacementUser_Id" = replacement."AbsentUser_Id" AND replacement."StartDate" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND replacement."EndDate" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                          WHERE replacement."AbsentUser_Id" IS NULL AND ab."StartDate" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab."EndDate" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        UNION ALL
                         SELECT ab."Id",
                            ab."StartDate",
                            ab."EndDate",
                            ab."AbsentUser_Id",
                            rec_1."ReplacementUser_Id",
                            ab."AccessToAbsentUserTickets"
                           FROM rec rec_1
                             JOIN helpdesk."Absences" ab ON ab."ReplacementUser_Id" = rec_1."AbsentUser_Id" AND ab."StartDate" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab."EndDate" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        )
                 SELECT rec."Id" AS "Absence_Id",
                    rec."StartDate" AS "AbsenceStartDate",
                    rec."EndDate" AS "AbsenceEndDate",
                    rec."AbsentUser_Id",
                    rec."ReplacementUser_Id",
                    rec."AccessToAbsentUserTickets"
                   FROM rec;
INSERT INTO helpdesk."TicketVisibilitySettings"(
                "Id", "Mode", "Quantifier", "Discriminator", 
                "User_Id")
                VALUES ('f85b7d52-17f9-4398-a439-197afca08a96', 1, 1, 'DefaultTicketVisibilitySettings',  NULL);
INSERT INTO helpdesk."TicketVisibilitySettings"(
                 "Id", "Mode", "Quantifier", "Discriminator", 
                 "User_Id")
                 SELECT uuid_generate_v4(), 1, 1, 'UserTicketVisibilitySettings',  "Id" 
                 FROM helpdesk."Users" WHERE "UserRole"=1 AND NOT "Deleted";
ALTER TABLE "helpdesk"."TicketVisibilitySettings" ADD CONSTRAINT "FK_helpdesk.TicketVisibilitySettings_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "helpdesk"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketVisibilityConditions" ADD CONSTRAINT "FK_helpdesk.TicketVisibilityConditions_helpdesk.TicketVisibilit" FOREIGN KEY ("TicketVisibilitySettings_Id") REFERENCES "helpdesk"."TicketVisibilitySettings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ADD CONSTRAINT "TicketCategoryVisibilityConditionCategories_Ticke_1" FOREIGN KEY ("TicketCategoryVisibilityCondition_Id") REFERENCES "helpdesk"."TicketVisibilityConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ADD CONSTRAINT "TicketCategoryVisibilityConditionCategories_Ticke_2" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.TicketCreatorGroupVisibilityConditionUserGroups_1" FOREIGN KEY ("TicketRequesterGroupVisibilityCondition_Id") REFERENCES "helpdesk"."TicketVisibilityConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2" FOREIGN KEY ("UserGroup_Id") REFERENCES "helpdesk"."UserGroups" ("Id") ON DELETE CASCADE;
-- 202006300614036_TicketEmailNotificationChanges
-- TicketAutomationActionErrors as the later migrations and the model continue from it; as written with the columns of another version (AdditionalInfo, ErrorCode, Id, RuleMatchings, TicketAutomationActionFailed_Id).
CREATE TABLE "helpdesk"."TicketAutomationActionErrors" ("Id" uuid NOT NULL, "UserId" int4, "UserId1" int4, "Discriminator" varchar(128) NOT NULL, "TicketAutomationActionFailed_Id" uuid, CONSTRAINT "PK_helpdesk.TicketAutomationActionErrors" PRIMARY KEY ("Id"));
CREATE INDEX "TicketAutomationActionErrors_IX_TicketAutomationActionFailed_Id" ON "helpdesk"."TicketAutomationActionErrors" ("TicketAutomationActionFailed_Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD "ToRequester" bool DEFAULT TRUE; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."AutomationActions" ADD "ToAssignee" bool DEFAULT TRUE; -- nullable: a column of one subtype
ALTER TABLE "helpdesk"."AutomationActions" ADD "UserIdsInDB" text;
ALTER TABLE "helpdesk"."TicketAutomationActionErrors" ADD CONSTRAINT "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_" FOREIGN KEY ("TicketAutomationActionFailed_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
-- 202006300615238_AddIndexesForSearchExtension

                CREATE INDEX "Files_IX_Name_Normalized"
                    ON helpdesk."Files"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Name")));

                CREATE INDEX "Files_IX_Name_Normalized_Trgm"
                    ON helpdesk."Files"
                USING gin
                    (helpdesk."NormalizeText"("Name") gin_trgm_ops);

                CREATE INDEX "TicketEvents_IX_Content_Normalized"
                    ON helpdesk."TicketEvents"
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("TicketCommentAddedEvent_Content")));

                CREATE INDEX "TicketEvents_IX_Content_Normalized_Trgm"
                    ON helpdesk."TicketEvents"
                USING gin
                    (helpdesk."NormalizeText"("TicketCommentAddedEvent_Content") gin_trgm_ops);
-- 202007200346111_UsersDataMappedToInteroperabilitySchema
-- UserDetails as the later migrations and the model continue from it; as written with the types of another version (CustomSettings String(), FilterSettings String(), Id Guid, User_Id Guid).
CREATE TABLE "helpdesk"."UserDetails" ("Id" uuid NOT NULL, "CustomSettings" text, "FilterSettings" text, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserDetails" PRIMARY KEY ("Id"));
CREATE INDEX "UserDetails_IX_User_Id" ON "helpdesk"."UserDetails" ("User_Id");
INSERT INTO interoperability."Users"(
                    "Id", "UserName", "Email", "FullName", "UserRoleHd", "UserRoleBv", 
                    "HasAccessToSmartTime", "Enabled", "Activated", "ActivationToken", 
                    "IsImportedFromActiveDirectory", "IdSupervisor", "JobTitle", 
                    "PhoneNumber", "MobilePhone", "AccessDeniedToOthersUsers", "ChatPermission", 
                    "Deleted", "Merged")
                SELECT "Id", "UserName", "Email", "FullName", "UserRole",0,false, "Enabled", 
                    "Activated", null, "IsImportedFromActiveDirectory",null,'','','',true,
                    "ChatPermission","Deleted", "Merged"
                    FROM helpdesk."Users"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
INSERT INTO helpdesk."UserDetails"( "Id", "CustomSettings", "FilterSettings","User_Id")
                SELECT uuid_generate_v4(),"CustomSettings","FilterSettings","Id"    
                FROM helpdesk."Users";
INSERT INTO interoperability."UserGroups"(
                "Id", "Name", "Description", "IsImportedFromActiveDirectory", 
                "Deleted", "IdSupervisor", "HasSupervisorAccessToProductivity") 
            SELECT "Id", "Name", "Description", "IsImportedFromActiveDirectory", 
                   "Deleted", null, false
              FROM helpdesk."UserGroups"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
INSERT INTO interoperability."UserGroupUserGroups"(
                    "UserGroup_Id", "UserGroup_Id1")
                SELECT "UserGroup_Id", "UserGroup_Id1"
                  FROM helpdesk."UserGroupUserGroups"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
INSERT INTO interoperability."UserUserGroups"(
                    "User_Id", "UserGroup_Id")
                SELECT "User_Id", "UserGroup_Id"
                  FROM helpdesk."UserUserGroups"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
INSERT INTO interoperability."Departments"(
                    "Id", "Name", "Deleted")
                SELECT "Id", "Name", "Deleted"
                  FROM helpdesk."Departments"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
INSERT INTO interoperability."Devices"(
                  "Id", "Name", "IsVncEnabled", "AgentId", "Deleted", "Department_Id")
                  SELECT "Id", "Name", "IsVncEnabled", "AgentId", "Deleted", "Department_Id"
                  FROM helpdesk."Devices"
                ON CONFLICT DO NOTHING; -- a row the Web API filled from nVision stays
ALTER TABLE helpdesk."TicketAssignments" DROP CONSTRAINT "FK_helpdesk.TicketAssignments_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."TicketAssignments"
                        ADD CONSTRAINT "FK_interoperability.TicketAssignments_interoperability.Users_User_Id" FOREIGN KEY ("User_Id")
                            REFERENCES  "interoperability"."Users" ("Id") MATCH SIMPLE
                            ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."UserCustomFilterings" DROP CONSTRAINT "FK_helpdesk.UserCustomFilterings_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."UserCustomFilterings"
                      ADD CONSTRAINT "FK_helpdesk.UserCustomFilterings_interoperability.Users_User_Id" FOREIGN KEY ("Id")
                          REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketAssignmentsViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketAssignmentsViewCondition_helpdesk.Users_Users";
ALTER TABLE helpdesk."TicketAssignmentsViewCondition"
                      ADD CONSTRAINT "FK_interoperability.TicketAssignmentsViewCondition_interoperability.Users_Users" FOREIGN KEY ("Users.Id")
                          REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."Filters" DROP CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."Filters"
                      ADD CONSTRAINT "FK_interoperability.Filters_helpdesk.Users_User_Id" FOREIGN KEY ("Initiator_Id")
                          REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketVisibilitySettings" DROP CONSTRAINT "FK_helpdesk.TicketVisibilitySettings_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."TicketVisibilitySettings"
                      ADD CONSTRAINT "FK_interoperability.TicketVisibilitySettings_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id")
                          REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Tickets" DROP CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id";
ALTER TABLE helpdesk."Tickets"
                  ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Tickets" DROP CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id";
ALTER TABLE helpdesk."Tickets"
                  ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id" FOREIGN KEY ("CreatorUser_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Tickets" DROP CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Requester_Id";
ALTER TABLE helpdesk."Tickets"
                  ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Requester_Id" FOREIGN KEY ("Requester_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Filters" DROP CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_Assignee_Id";
ALTER TABLE helpdesk."Filters"
                  ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id" FOREIGN KEY ("NewAssignee_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id" FOREIGN KEY ("NewRequester_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id" FOREIGN KEY ("OldAssignee_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id" FOREIGN KEY ("OldRequester_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_UserId";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_UserId" FOREIGN KEY ("User_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id";
ALTER TABLE helpdesk."TicketEvents"
                  ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id" FOREIGN KEY ("Watcher_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketWatchers" DROP CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."TicketWatchers"
                  ADD CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id" FOREIGN KEY ("User_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."Articles" DROP CONSTRAINT "FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id";
ALTER TABLE helpdesk."Articles"           
                 ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id" FOREIGN KEY("LastUpdateUser_Id")           
                     REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE           
                     ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."FavoriteContacts" DROP CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id";
ALTER TABLE helpdesk."FavoriteContacts"           
                  ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id" FOREIGN KEY("FavoriteUser_Id")            
                      REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."FavoriteContacts" DROP CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."FavoriteContacts"            
                  ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                      REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."Absences" DROP CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id";
ALTER TABLE helpdesk."Absences"
                  ADD CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id" FOREIGN KEY ("AbsentUser_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Absences" DROP CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id";
ALTER TABLE helpdesk."Absences"
                  ADD CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id" FOREIGN KEY ("ReplacementUser_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."PrivateMessages" DROP CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id";
ALTER TABLE helpdesk."PrivateMessages"
                  ADD CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id" FOREIGN KEY ("Receiver_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."PrivateMessages" DROP CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id";
ALTER TABLE helpdesk."PrivateMessages"
                  ADD CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id" FOREIGN KEY ("Sender_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."EmailStamps" DROP CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_From_Id";
ALTER TABLE helpdesk."EmailStamps"
                  ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_From_Id" FOREIGN KEY ("From_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."EmailStamps" DROP CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_To_Id";
ALTER TABLE helpdesk."EmailStamps"
                  ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_To_Id" FOREIGN KEY ("To_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RoomEvents" DROP CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id";
ALTER TABLE helpdesk."RoomEvents"
                  ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id" FOREIGN KEY ("NewManager_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RoomEvents" DROP CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id";
ALTER TABLE helpdesk."RoomEvents"
                  ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id" FOREIGN KEY ("Sender_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RoomEvents" DROP CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id";
ALTER TABLE helpdesk."RoomEvents"
                  ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id" FOREIGN KEY ("UserAdded_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RoomEvents" DROP CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id";
ALTER TABLE helpdesk."RoomEvents"
                  ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id" FOREIGN KEY ("UserLeft_Id")
                      REFERENCES "interoperability"."Users" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."Rooms" DROP CONSTRAINT "FK_helpdesk.Rooms_helpdesk.Users_Manager_Id";
ALTER TABLE helpdesk."Rooms"
                  ADD CONSTRAINT "FK_helpdesk.Rooms_helpdesk.Users_Manager_Id" FOREIGN KEY("Manager_Id")
                      REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RoomUsers" DROP CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."RoomUsers"            
                  ADD CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                      REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."MessageEventUsers" DROP CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."MessageEventUsers"            
              ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."ConversationStatus" DROP CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id";
ALTER TABLE helpdesk."ConversationStatus"            
              ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id" FOREIGN KEY("Interlocutor_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."ConversationStatus" DROP CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."ConversationStatus"           
             ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")           
                 REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE           
                 ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."AddTicketWatcherActionUsers" DROP CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."AddTicketWatcherActionUsers"            
              ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id" FOREIGN KEY("AssigneeGroupChangedCondition_Argument_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id" FOREIGN KEY("AssigneeGroupCondition_Argument_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id" FOREIGN KEY("RequesterGroupChangedCondition_Argument_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RequesterGroupCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_RequesterGroupCondition_Argument_Id" FOREIGN KEY("RequesterGroupCondition_Argument_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged" FOREIGN KEY("AssigneeChangedCondition_Argument_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi" FOREIGN KEY("AssigneeCondition_Argument_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange";
ALTER TABLE helpdesk."AutomationConditions"
            
              ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange" FOREIGN KEY("RequesterChangedCondition_Argument_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit";
ALTER TABLE helpdesk."AutomationConditions"            
              ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit" FOREIGN KEY("RequesterCondition_Argument_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."RoomConversationStatusUsers" DROP CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."RoomConversationStatusUsers"            
              ADD CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketLinks" DROP CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."TicketLinks"
                  ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")
                      REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."AssigneeMetricCondition" DROP CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id";
ALTER TABLE helpdesk."AssigneeMetricCondition"            
              ADD CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id" FOREIGN KEY("Users.Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RequestorMetricCondition" DROP CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id";
ALTER TABLE helpdesk."RequestorMetricCondition"            
              ADD CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id" FOREIGN KEY("Users.Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserAdded_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"
                ADD CONSTRAINT "UserAdded_FK" FOREIGN KEY("UserAdded_Id")
                    REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserRemoved_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"            
              ADD CONSTRAINT "UserRemoved_FK" FOREIGN KEY("UserRemoved_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserGroupAdded_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"            
              ADD CONSTRAINT "UserGroupAdded_FK" FOREIGN KEY("ToUserGroup_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserGroupRemoved_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"            
              ADD CONSTRAINT "UserGroupRemoved_FK" FOREIGN KEY("FromUserGroup_Id")            
                  REFERENCES "interoperability"."UserGroups"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketRequesterViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I";
ALTER TABLE helpdesk."TicketRequesterViewCondition"            
              ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I" FOREIGN KEY("Users.Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."GlobalUserViews" DROP CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."GlobalUserViews"            
              ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id" FOREIGN KEY("User_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."CustomFieldForms" DROP CONSTRAINT "FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id";
ALTER TABLE helpdesk."CustomFieldForms"            
              ADD CONSTRAINT "FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id" FOREIGN KEY("Creator_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id" FOREIGN KEY("AbsentUser_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id" FOREIGN KEY("Assignee_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id" FOREIGN KEY("CommentAuthor_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Creator_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Creator_Id" FOREIGN KEY("Creator_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated" FOREIGN KEY("DisabledOrNotActivatedUser_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id" FOREIGN KEY("NewAssignee_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id" FOREIGN KEY("NewRequester_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id" FOREIGN KEY("OldAssignee_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id" FOREIGN KEY("OldRequester_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id" FOREIGN KEY("OriginUser_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1" FOREIGN KEY("OriginUser_Id1")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2" FOREIGN KEY("OriginUser_Id2")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_RecipientId";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_RecipientId" FOREIGN KEY("RecipientId")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Requester_Id";
ALTER TABLE helpdesk."Notifications"            
              ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Requester_Id" FOREIGN KEY("Requester_Id")            
                  REFERENCES "interoperability"."Users"("Id") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
              ADD CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id" FOREIGN KEY ("AssigneeGroupChangedCondition_Argument_Id")
                  REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
                  ADD CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id" FOREIGN KEY ("AssigneeGroupCondition_Argument_Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
                  ADD CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id" FOREIGN KEY ("RequesterGroupChangedCondition_Argument_Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RequesterGroupCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
                  ADD CONSTRAINT "FK_RequesterGroupCondition_Argument_Id" FOREIGN KEY ("RequesterGroupCondition_Argument_Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AssigneeGroupsMetricCondition" DROP CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U";
ALTER TABLE helpdesk."AssigneeGroupsMetricCondition"
                  ADD CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U" FOREIGN KEY ("UserGroups.Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RequestorGroupsMetricCondition" DROP CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_";
ALTER TABLE helpdesk."RequestorGroupsMetricCondition"
              ADD CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_" FOREIGN KEY ("UserGroups.Id")
                  REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketAssigneeGroupViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup";
ALTER TABLE helpdesk."TicketAssigneeGroupViewCondition"
                  ADD CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup" FOREIGN KEY ("UserGroups.Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketRequesterGroupViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou";
ALTER TABLE helpdesk."TicketRequesterGroupViewCondition"
                  ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou" FOREIGN KEY ("UserGroups.Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserGroupAdded_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"
                  ADD CONSTRAINT "UserGroupAdded_FK" FOREIGN KEY ("ToUserGroup_Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketMetricEventOrigins" DROP CONSTRAINT "UserGroupRemoved_FK";
ALTER TABLE helpdesk."TicketMetricEventOrigins"
                  ADD CONSTRAINT "UserGroupRemoved_FK" FOREIGN KEY ("FromUserGroup_Id")
                      REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketRequesterGroupVisibilityConditionUserGroups" DROP CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2";
ALTER TABLE helpdesk."TicketRequesterGroupVisibilityConditionUserGroups"
              ADD CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2" FOREIGN KEY ("UserGroup_Id")
                  REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups" DROP CONSTRAINT "FKUGID";
ALTER TABLE helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups"
              ADD CONSTRAINT "FKUGID" FOREIGN KEY ("UserGroup_Id")
                  REFERENCES interoperability."UserGroups" ("Id") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."AutomationActions" DROP CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id";
ALTER TABLE helpdesk."AutomationActions"
                ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id" FOREIGN KEY("RelatedDevice_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."Tickets" DROP CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id";
ALTER TABLE helpdesk."Tickets"
                ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id" FOREIGN KEY("RelatedDevice_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id";
ALTER TABLE helpdesk."TicketEvents"
                ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id" FOREIGN KEY("NewRelatedDevice_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketEvents" DROP CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id";
ALTER TABLE helpdesk."TicketEvents"
                ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id" FOREIGN KEY("OldRelatedDevice_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RelatedDeviceChangedCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
                ADD CONSTRAINT "FK_RelatedDeviceChangedCondition_Argument_Id" FOREIGN KEY("RelatedDeviceChangedCondition_Argument_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_RelatedDeviceCondition_Argument_Id";
ALTER TABLE helpdesk."AutomationConditions"
                ADD CONSTRAINT "FK_RelatedDeviceCondition_Argument_Id" FOREIGN KEY("RelatedDeviceCondition_Argument_Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."TicketRelatedDeviceViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D";
ALTER TABLE helpdesk."TicketRelatedDeviceViewCondition"
                ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D" FOREIGN KEY("Devices.Id")
                    REFERENCES interoperability."Devices"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE CASCADE;
ALTER TABLE helpdesk."AutomationConditions" DROP CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe";
ALTER TABLE helpdesk."AutomationConditions"
                ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe" FOREIGN KEY("RelatedDeviceDepartmentCondition_Argument_Id")
                    REFERENCES interoperability."Departments"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;
ALTER TABLE helpdesk."DepartmentDepartmentTicketAssignmentConditions" DROP CONSTRAINT "FKDID";
ALTER TABLE helpdesk."DepartmentDepartmentTicketAssignmentConditions"
                ADD CONSTRAINT "FKDID" FOREIGN KEY("Department_Id")
                    REFERENCES interoperability."Departments"("Id") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE CASCADE;
DROP TABLE IF EXISTS helpdesk."Devices";
DROP TABLE IF EXISTS helpdesk."Departments";
DROP VIEW helpdesk."UserAllGroups";
DROP TABLE IF EXISTS helpdesk."UserGroupUserGroups";
DROP TABLE IF EXISTS helpdesk."UserUserGroups";
DROP TABLE IF EXISTS helpdesk."UserGroups";
DROP TABLE IF EXISTS helpdesk."Users";
ALTER TABLE "helpdesk"."UserDetails" ADD CONSTRAINT "FK_helpdesk.UserDetails_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
-- 202012041236022_FixAdditionalFormulaTicketAssigmentCategoryRemoved

                DELETE FROM helpdesk."TicketAssignmentConditions"
                    WHERE "Id" in (
                        SELECT ctac."Id"
                    FROM (
                        SELECT "Id", ROW_NUMBER() OVER(PARTITION  BY "TicketAssignment_Id") as counter
                        FROM helpdesk."TicketAssignmentConditions"
                    WHERE "Discriminator" = 'CategoryTicketAssignmentCondition') as ctac
                        WHERE ctac.counter != 1);
-- 202012080936200_AddedVNCEnabledOnUser
-- 202101201001353_AddedHasAccessToSmartTimeToUser
-- 202101221103290_RemovePersonalDataFromBusEvents

                UPDATE
	                helpdesk."BusEvents"
                    SET
	                    "DomainEventPayload" = (
                            CASE WHEN ( "DomainEventPayload"::json->'Origin'->'User'->>'$id') IS NOT  NULL THEN 
		                    jsonb_set(
			                    "DomainEventPayload"::jsonb, '{"Origin","User"}'::text[],
			                    jsonb_build_object(
				                    'Id',( "DomainEventPayload"::json->'Origin'->'User'->>'Id')::int, 
                                    'UserRole',( "DomainEventPayload"::json->'Origin'->'User'->>'UserRoleHd')::int,
			 	                    '$id',( "DomainEventPayload"::json->'Origin'->'User'->>'$id')::int
			                    ))
                            ELSE 
                        	jsonb_set(
			                    "DomainEventPayload"::jsonb, '{"Origin","User"}'::text[],
			                    jsonb_build_object(
				                    'Id',( "DomainEventPayload"::json->'Origin'->'User'->>'Id')::int,
                                    'UserRole',( "DomainEventPayload"::json->'Origin'->'User'->>'UserRoleHd')::int
			                    ))
			            END 
                    )
                   WHERE
	                ("DomainEventPayload"::json->'Origin'->>'Type') = '0'  AND 
                    ("DomainEventPayload"::json->'Origin'->>'UserId') IS NULL;
UPDATE helpdesk."BusEvents" 
                SET 
                "DomainEventPayload" =  
                    jsonb_set("DomainEventPayload"::jsonb, '{"Origin","User"}'::text[],	 jsonb_build_object('Id',( "DomainEventPayload"::json->'Origin'->>'UserId')::int))
                WHERE
                ( "DomainEventPayload"::json->'Origin'->>'Type') = '0' AND 
                ( "DomainEventPayload"::json->'Origin'->>'UserId') IS NOT NULL;
UPDATE helpdesk."HandlerEvents" he 
                SET 
	                 "DomainEventPayload" = be."DomainEventPayload"
                FROM 
 	                helpdesk."BusEvents" be 
            
                WHERE
	                ( he."DomainEventPayload"::json->'Origin'->>'Type') = '0' 	AND be."Id" = he."EventId";
-- 202102050607041_RemoveUserStatusUpdatedDomainEventsFromEventBus

                DELETE FROM helpdesk."HandlerEvents" 
                WHERE "EventId" 
                IN 
                (
	                SELECT "Id"  FROM helpdesk."BusEvents" WHERE "DomainEventType" ILIKE 'Tallarel.Helpdesk.Chat.DomainEvents.UserStatusUpdated, Tallarel.Helpdesk.Chat%'
                );
DELETE FROM helpdesk."BusEvents" WHERE "DomainEventType" ILIKE 'Tallarel.Helpdesk.Chat.DomainEvents.UserStatusUpdated, Tallarel.Helpdesk.Chat%';
-- 202111221620115_AnonymousTickets
DROP INDEX IF EXISTS "helpdesk"."Tickets_IX_CreatorUser_Id";
DROP INDEX IF EXISTS "helpdesk"."Tickets_IX_Requester_Id";
ALTER TABLE "helpdesk"."Categories" ADD "AvailableForAnonymousTicket" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."Categories" ADD "Description" text;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreatorUser_Id" TYPE int4 USING CAST("CreatorUser_Id" AS int4);
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreatorUser_Id" DROP NOT NULL;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "CreatorUser_Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "Requester_Id" TYPE int4 USING CAST("Requester_Id" AS int4);
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "Requester_Id" DROP NOT NULL;
ALTER TABLE "helpdesk"."Tickets" ALTER COLUMN "Requester_Id" DROP DEFAULT;
CREATE INDEX "Tickets_IX_CreatorUser_Id" ON "helpdesk"."Tickets" ("CreatorUser_Id");
CREATE INDEX "Tickets_IX_Requester_Id" ON "helpdesk"."Tickets" ("Requester_Id");
DELETE FROM helpdesk."UserDetails" WHERE "Id" IN (
	SELECT (
		SELECT "Id" 
		FROM helpdesk."UserDetails" t2 
		WHERE t2."User_Id" = t1."User_Id"
		OFFSET 0 LIMIT 1) as "Id"
	FROM helpdesk."UserDetails" t1
	GROUP BY "User_Id"
	HAVING COUNT(1) > 1
);
DELETE FROM helpdesk."TicketVisibilitySettings" WHERE "Id" IN (
	SELECT (
		SELECT "Id" 
		FROM helpdesk."TicketVisibilitySettings" t2 
		WHERE t2."User_Id" = t1."User_Id"
		OFFSET 0 LIMIT 1) as "Id"
	FROM helpdesk."TicketVisibilitySettings" t1
	GROUP BY "User_Id"
	HAVING COUNT(1) > 1
);
DROP INDEX IF EXISTS "helpdesk"."UserDetails_IX_User_Id";
CREATE UNIQUE INDEX "UserDetails_IX_User_Id" ON "helpdesk"."UserDetails" ("User_Id");
DROP INDEX IF EXISTS "helpdesk"."TicketVisibilitySettings_IX_User_Id";
CREATE UNIQUE INDEX "TicketVisibilitySettings_IX_User_Id" ON "helpdesk"."TicketVisibilitySettings" ("User_Id");
-- 202111291034184_RowVersionOnLocalSettings
-- 202202261005001_StandardizedEventBus
CREATE INDEX "HandlerEvents_IX_EventId" ON "helpdesk"."HandlerEvents" ("EventId");
DELETE FROM helpdesk."HandlerEvents"
USING helpdesk."HandlerEvents" h
LEFT JOIN helpdesk."BusEvents" e ON e."Id" = h."EventId"
WHERE e."Id" IS NULL AND h."Id" = "HandlerEvents"."Id";
ALTER TABLE "helpdesk"."HandlerEvents" ADD CONSTRAINT "FK_helpdesk.HandlerEvents_helpdesk.BusEvents_EventId" FOREIGN KEY ("EventId") REFERENCES "helpdesk"."BusEvents" ("Id");
-- 202205180925011_BusEvents_CascadeOnDelete
ALTER TABLE "helpdesk"."HandlerEvents" DROP CONSTRAINT IF EXISTS "FK_helpdesk.HandlerEvents_helpdesk.BusEvents_EventId";
ALTER TABLE "helpdesk"."HandlerEvents" ADD CONSTRAINT "FK_helpdesk.HandlerEvents_helpdesk.BusEvents_EventId" FOREIGN KEY ("EventId") REFERENCES "helpdesk"."BusEvents" ("Id") ON DELETE CASCADE;
-- 202206011037055_ApprovalPath
-- ApprovalTemplates as the later migrations and the model continue from it; as written with the columns of another version (Created, CreationKind, Creator_Id, Id, Name).
-- ApprovalTemplatePositions as the later migrations and the model continue from it; as written with the columns of another version (ApprovalTemplateId, ApproverName, ApproverType, Order, User_Id).
-- TicketApprovalPathPositions as the later migrations and the model continue from it; as written with the columns of another version (ApproverName, ApproverType, IsApprovedOrFinished, Order, Result, TicketId, User_Id).
CREATE TABLE "helpdesk"."ApprovalTemplates" ("Id" uuid NOT NULL, "Name" text NOT NULL, "ApprovalPathType" int2 NOT NULL, "LastUpdate" timestamp NOT NULL, "Creator_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.ApprovalTemplates" PRIMARY KEY ("Id"));
CREATE INDEX "ApprovalTemplates_IX_Creator_Id" ON "helpdesk"."ApprovalTemplates" ("Creator_Id");
CREATE TABLE "helpdesk"."ApprovalTemplatePositions" ("ApprovalTemplateId" uuid NOT NULL, "Order" int4 NOT NULL, "Hint" text, "EmptyUserType" int2, "User_Id" int4, CONSTRAINT "PK_helpdesk.ApprovalTemplatePositions" PRIMARY KEY ("ApprovalTemplateId", "Order"));
CREATE INDEX "ApprovalTemplatePositions_IX_ApprovalTemplateId" ON "helpdesk"."ApprovalTemplatePositions" ("ApprovalTemplateId");
CREATE INDEX "ApprovalTemplatePositions_IX_User_Id" ON "helpdesk"."ApprovalTemplatePositions" ("User_Id");
CREATE TABLE "helpdesk"."TicketApprovalPathPositions" ("TicketId" uuid NOT NULL, "Order" int4 NOT NULL, "MessageHasBeenSent" bool NOT NULL, "Result" int2 NOT NULL, "EmptyUserType" int2, "User_Id" int4, CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions" PRIMARY KEY ("TicketId", "Order"));
CREATE INDEX "TicketApprovalPathPositions_IX_TicketId" ON "helpdesk"."TicketApprovalPathPositions" ("TicketId");
CREATE INDEX "TicketApprovalPathPositions_IX_User_Id" ON "helpdesk"."TicketApprovalPathPositions" ("User_Id");
CREATE TABLE "helpdesk"."TicketApproverViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketApproverViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE INDEX "TicketApproverViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketApproverViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketApproverViewCondition_IX_Users.Id" ON "helpdesk"."TicketApproverViewCondition" ("Users.Id");
ALTER TABLE "helpdesk"."Categories" ADD "ApprovalTemplateId" uuid;
ALTER TABLE "helpdesk"."Tickets" ADD "ApprovalPathType" int2;
ALTER TABLE "helpdesk"."Tickets" ADD "ApprovalDecisionResult" int2;
ALTER TABLE "helpdesk"."TicketEvents" ADD "ApproverDecisionTakenEvent_Accepted" bool;
ALTER TABLE "helpdesk"."TicketEvents" ADD "ChangedApprovalTypeEvent_NewApprovalPathType" int2;
ALTER TABLE "helpdesk"."TicketEvents" ADD "ChangedApprovalTypeEvent_OldApprovalPathType" int2;
ALTER TABLE "helpdesk"."TicketEvents" ADD "Approver_Id" int4;
ALTER TABLE "helpdesk"."TicketEvents" ADD "OldApprover_Id" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "ApprovalPathChangedCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "ApprovalPathCondition_Operator" int4;
ALTER TABLE "helpdesk"."AutomationConditions" ADD "AApprovalPathConditionBase_Argument_Id" int4;
ALTER TABLE "helpdesk"."Filters" ADD "TicketApprovalDecisionFilter_ApprovalResultType" int2;
ALTER TABLE "helpdesk"."ViewConditions" ADD "ApprovalPathViewCondition_Operator" int4;
CREATE INDEX "Categories_IX_ApprovalTemplateId" ON "helpdesk"."Categories" ("ApprovalTemplateId");
CREATE INDEX "TicketEvents_IX_Approver_Id" ON "helpdesk"."TicketEvents" ("Approver_Id");
CREATE INDEX "TicketEvents_IX_OldApprover_Id" ON "helpdesk"."TicketEvents" ("OldApprover_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id15" ON "helpdesk"."AutomationConditions" ("AApprovalPathConditionBase_Argument_Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.ApprovalTemplates_ApprovalTempl" FOREIGN KEY ("ApprovalTemplateId") REFERENCES "helpdesk"."ApprovalTemplates" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_Approver_Id" FOREIGN KEY ("Approver_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_OldApprover_Id" FOREIGN KEY ("OldApprover_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_AApprov" FOREIGN KEY ("AApprovalPathConditionBase_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."ApprovalTemplates" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplates_interoperability.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ApprovalTemplatePositions" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplatePositions_interoperability.Users_Us" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."ApprovalTemplatePositions" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplatePositions_helpdesk.ApprovalTemplate" FOREIGN KEY ("ApprovalTemplateId") REFERENCES "helpdesk"."ApprovalTemplates" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "FK_helpdesk.TicketApprovalPathPositions_interoperability.Users_" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "FK_helpdesk.TicketApprovalPathPositions_helpdesk.Tickets_Ticket" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketApproverViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketApproverViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketApproverViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketApproverViewCondition_interoperability.Users_" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
-- 202206031008014_ApprovalTemplates2
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD "Hint" text;
-- 202303151121188_TicketMainOverRunEvent
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD "IsTicketMainOverRunEvent" bool NOT NULL DEFAULT FALSE;
CREATE INDEX "TicketMetricEvents_IX_IsTicketMainOverRunEvent_OverRunDate" ON "helpdesk"."TicketMetricEvents" ("IsTicketMainOverRunEvent", "OverRunDate");
INSERT INTO helpdesk."BusEvents" ("CreationDate", "Handled", "DomainEventType", "DomainEventPayload", "SerializationDuration")
SELECT NOW() as "CreationDate", False as "Handled", 
'Tallarel.Helpdesk.Tickets.DomainEvents.NewTicketMetricEventsEvent, Tallarel.Helpdesk.Tickets, Version=1.4.0.19617, Culture=neutral, PublicKeyToken=null' as "DomainEventType", 
'{"TicketId":"'||t."Id"::text||'"}' as "DomainEventPayload",
'00:00:01' as "SerializationDuration"
FROM helpdesk."Tickets" as t;
-- 202307211638441_AddTicketPublicComment
CREATE TABLE "helpdesk"."AutomationActionArticles" ("AutomationAction_Id" uuid NOT NULL, "Article_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.AutomationActionArticles" PRIMARY KEY ("AutomationAction_Id", "Article_Id"));
CREATE INDEX "AutomationActionArticles_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionArticles" ("AutomationAction_Id");
CREATE INDEX "AutomationActionArticles_IX_Article_Id" ON "helpdesk"."AutomationActionArticles" ("Article_Id");
CREATE TABLE "helpdesk"."AutomationActionFiles" ("AutomationAction_Id" uuid NOT NULL, "File_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.AutomationActionFiles" PRIMARY KEY ("AutomationAction_Id", "File_Id"));
CREATE INDEX "AutomationActionFiles_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionFiles" ("AutomationAction_Id");
CREATE INDEX "AutomationActionFiles_IX_File_Id" ON "helpdesk"."AutomationActionFiles" ("File_Id");
ALTER TABLE "helpdesk"."Files" ADD "TargetFileId" uuid;
CREATE INDEX "Files_IX_TargetFileId" ON "helpdesk"."Files" ("TargetFileId");
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Files_TargetFileId" FOREIGN KEY ("TargetFileId") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionArticles" ADD CONSTRAINT "FK_helpdesk.AutomationActionArticles_helpdesk.AutomationActions" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionArticles" ADD CONSTRAINT "FK_helpdesk.AutomationActionArticles_helpdesk.Articles_Article_" FOREIGN KEY ("Article_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionFiles" ADD CONSTRAINT "FK_helpdesk.AutomationActionFiles_helpdesk.AutomationActions_Au" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionFiles" ADD CONSTRAINT "FK_helpdesk.AutomationActionFiles_helpdesk.Files_File_Id" FOREIGN KEY ("File_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
-- 202308012002512_ExtendHdUser
-- 202309041232226_RestrictedCategoryVisibilityForGroup
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAssignmentConditions"') AND attname IN ('TicketAssignment_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAssignmentConditions"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAssignmentConditions" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1";
ALTER TABLE "helpdesk"."Filters" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Filters_interoperability.Departments_Department_Id";
DROP INDEX IF EXISTS "helpdesk"."TicketAssignmentConditions_IX_TicketAssignment_Id";
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" DROP CONSTRAINT "PK_helpdesk.CategoryCategoryTicketAssignmentConditions";
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" DROP CONSTRAINT "PK_helpdesk.DepartmentDepartmentTicketAssignmentConditions";
CREATE TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ("Categories.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.ArticleCategoriesVisibleForGroups" PRIMARY KEY ("Categories.Id", "UserGroups.Id"));
CREATE INDEX "ArticleCategoriesVisibleForGroups_IX_Categories.Id" ON "helpdesk"."ArticleCategoriesVisibleForGroups" ("Categories.Id");
CREATE INDEX "ArticleCategoriesVisibleForGroups_IX_UserGroups.Id" ON "helpdesk"."ArticleCategoriesVisibleForGroups" ("UserGroups.Id");
CREATE TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ("Categories.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketCategoriesVisibleForGroups" PRIMARY KEY ("Categories.Id", "UserGroups.Id"));
CREATE INDEX "TicketCategoriesVisibleForGroups_IX_Categories.Id" ON "helpdesk"."TicketCategoriesVisibleForGroups" ("Categories.Id");
CREATE INDEX "TicketCategoriesVisibleForGroups_IX_UserGroups.Id" ON "helpdesk"."TicketCategoriesVisibleForGroups" ("UserGroups.Id");
ALTER TABLE "helpdesk"."Categories" ADD "RestrictedVisibilityForTickets" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."Categories" ADD "RestrictedVisibilityForArticles" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ALTER COLUMN "TicketAssignment_Id" TYPE uuid USING CAST("TicketAssignment_Id" AS uuid);
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ALTER COLUMN "TicketAssignment_Id" SET NOT NULL;
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ALTER COLUMN "TicketAssignment_Id" DROP DEFAULT;
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ADD CONSTRAINT "PK_helpdesk.CategoryCategoryTicketAssignmentConditions" PRIMARY KEY ("CategoryTicketAssignmentCondition_Id", "Category_Id");
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ADD CONSTRAINT "PK_helpdesk.DepartmentDepartmentTicketAssignmentConditions" PRIMARY KEY ("DepartmentTicketAssignmentCondition_Id", "Department_Id");
CREATE INDEX "TicketAssignmentConditions_IX_TicketAssignment_Id" ON "helpdesk"."TicketAssignmentConditions" ("TicketAssignment_Id");
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentConditions_helpdesk.TicketAssignmen" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1" FOREIGN KEY ("Category_Id1") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_interoperability.Departments_Department_Id" FOREIGN KEY ("Department_Id") REFERENCES "interoperability"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.ArticleCategoriesVisibleForGroups_helpdesk.Categori" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.ArticleCategoriesVisibleForGroups_interoperability." FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.TicketCategoriesVisibleForGroups_helpdesk.Categorie" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.TicketCategoriesVisibleForGroups_interoperability.U" FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
-- 202310170851359_UserRemoteAccessDeviceId
-- 202404051059119_AttachmentsInChatMessages
CREATE TABLE "helpdesk"."FileDatas" ("Id" uuid NOT NULL, "Data" bytea, CONSTRAINT "PK_helpdesk.FileDatas" PRIMARY KEY ("Id"));
ALTER TABLE "helpdesk"."Files" ADD "Order" int2 NOT NULL DEFAULT CAST(0 AS int2);
ALTER TABLE "helpdesk"."Files" ADD "PrivateMessage_Id" uuid;
ALTER TABLE "helpdesk"."Files" ADD "RoomMessage_Id" uuid;
ALTER TABLE "helpdesk"."RoomEvents" ADD "HasAttachments" bool;
ALTER TABLE "helpdesk"."PrivateMessages" ADD "HasAttachments" bool;
CREATE INDEX "Files_IX_PrivateMessage_Id" ON "helpdesk"."Files" ("PrivateMessage_Id");
CREATE INDEX "Files_IX_RoomMessage_Id" ON "helpdesk"."Files" ("RoomMessage_Id");
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.PrivateMessages_PrivateMessage_Id" FOREIGN KEY ("PrivateMessage_Id") REFERENCES "helpdesk"."PrivateMessages" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.RoomEvents_RoomMessage_Id" FOREIGN KEY ("RoomMessage_Id") REFERENCES "helpdesk"."RoomEvents" ("Id") ON DELETE CASCADE;
INSERT INTO helpdesk."FileDatas" ("Id", "Data") SELECT "Id", "Content_Data" FROM helpdesk."Files";
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.FileDatas_Id" FOREIGN KEY ("Id") REFERENCES "helpdesk"."FileDatas" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" DROP COLUMN "Content_Data";
-- 202404171206054_ConnectPro
ALTER TABLE "helpdesk"."RoomEvents" ADD "Ticket_Id" uuid;
ALTER TABLE "helpdesk"."Rooms" ADD "RoomStatus" int4;
ALTER TABLE "helpdesk"."Rooms" ADD "Discriminator" varchar(128) NOT NULL DEFAULT 'Room';
ALTER TABLE "helpdesk"."Rooms" ADD "Complainant_Id" int4;
CREATE INDEX "RoomEvents_IX_Ticket_Id" ON "helpdesk"."RoomEvents" ("Ticket_Id");
CREATE INDEX "Rooms_IX_Complainant_Id" ON "helpdesk"."Rooms" ("Complainant_Id");
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_interoperability.Users_Complainant_Id" FOREIGN KEY ("Complainant_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
-- 202405201932363_CreationDateIndexOnChatMessages
DROP INDEX IF EXISTS "helpdesk"."PrivateMessages_IX_Receiver_Id";
DROP INDEX IF EXISTS "helpdesk"."PrivateMessages_IX_Sender_Id";
DROP INDEX IF EXISTS "helpdesk"."RoomEvents_IX_Room_Id";
CREATE INDEX "PrivateMessages_IDX_PrivateMessage_Sender_CreationDate" ON "helpdesk"."PrivateMessages" ("Sender_Id", "CreationDate");
CREATE INDEX "PrivateMessages_IDX_PrivateMessage_Receiver_CreationDate" ON "helpdesk"."PrivateMessages" ("Receiver_Id", "CreationDate");
CREATE INDEX "RoomEvents_IDX_MessageEvent_Room_CreationDate" ON "helpdesk"."RoomEvents" ("Room_Id", "CreationDate");
DELETE FROM helpdesk."ConversationStatus" WHERE "ConversationStatus"."Id" IN ( SELECT "ConversationStatus"."Id" FROM helpdesk."ConversationStatus" JOIN interoperability."Users" ON "ConversationStatus"."Interlocutor_Id" = "Users"."Id" LEFT JOIN helpdesk."PrivateMessages" as m1 ON m1."Receiver_Id" = "ConversationStatus"."User_Id" AND m1."Sender_Id" = "ConversationStatus"."Interlocutor_Id" LEFT JOIN helpdesk."PrivateMessages" as m2 ON m2."Sender_Id" = "ConversationStatus"."User_Id" AND m2."Receiver_Id" = "ConversationStatus"."Interlocutor_Id" WHERE "ConversationStatus"."Discriminator" = 'PrivateConversationStatus' AND m1."Id" IS NULL AND m2."Id" IS NULL AND ("Users"."Deleted" = True OR "Merged" = True) );
UPDATE helpdesk."Tickets" SET "ApprovalDecisionResult"=4 WHERE "ApprovalDecisionResult" IS NOT NULL AND "ApprovalDecisionResult"=1 AND "Status"=4;
CREATE OR REPLACE FUNCTION public.string_agg_replace(state text, input_text text, from_text text, to_text text) RETURNS text AS $$ DECLARE    pattern text := regexp_replace(from_text, '([^[:alnum:]])', '\\\1', 'g'); BEGIN    IF from_text ~ '^[[:alnum:]]' THEN       pattern := '(?<![[:alnum:]])' || pattern;    END IF;    IF from_text ~ '[[:alnum:]]$' THEN       pattern := pattern || '(?![[:alnum:]])';    END IF;    IF state IS NULL OR state = '' THEN       RETURN regexp_replace(input_text, pattern, to_text, 'g');    ELSE       RETURN regexp_replace(state, pattern, to_text, 'g');    END IF; END; $$ LANGUAGE plpgsql;
CREATE OR REPLACE AGGREGATE public.replace_agg(text, text, text) (    SFUNC = public.string_agg_replace,    STYPE = text,    INITCOND = '' );
WITH emoticons(emoticon, code_point) AS ( VALUES    (':D', 128512),    (':d', 128512),    (':biggrin:', 128512),    (':S', 128533),    (':s', 128533),    (':confused:', 128533),    (':cool:', 128526),    (';(', 128546),    (':cry:', 128546),    ('OO', 128552),    ('Oo', 128552),    ('oO', 128552),    (':eek:', 128552),    (':evil:', 128520),    (':like:', 129505),    ('<3', 129505),    ('^^', 128516),    (':lol:', 128516),    (':love:', 128525),    (':mad:', 128544),    (':mrgreen:', 128519),    (':|', 128528),    (':neutral:', 128528),    (':question:', 129299),    (':P', 128539),    (':p', 128539),    (':razz:', 128539),    (':redface:', 128563),    (':rolleyes:', 128530),    (':(', 128577),    (':sad:', 128577),    (':)', 128578),    (':smile:', 128578),    (':O', 128562),    (':o', 128562),    (':surprised:', 128562),    (':thumbdown:', 128078),    (':thumbup:', 128077),    (':twisted:', 129314),    (';)', 128521),    (':wink:', 128521) ) , r as (       SELECT m."Id", public.replace_agg(m."Content", emoticon, CHR(CAST(code_point AS INTEGER)) ORDER BY LENGTH(emoticon) DESC) AS replaced_content       FROM helpdesk."PrivateMessages" m       JOIN emoticons ON m."Content" LIKE CONCAT('%', emoticons.emoticon, '%')       GROUP BY m."Id" ) UPDATE helpdesk."PrivateMessages" SET "Content" = r.replaced_content FROM r WHERE r."Id" = "PrivateMessages"."Id";
WITH emoticons(emoticon, code_point) AS ( VALUES    (':D', 128512),    (':d', 128512),    (':biggrin:', 128512),    (':S', 128533),    (':s', 128533),    (':confused:', 128533),    (':cool:', 128526),    (';(', 128546),    (':cry:', 128546),    ('OO', 128552),    ('Oo', 128552),    ('oO', 128552),    (':eek:', 128552),    (':evil:', 128520),    (':like:', 129505),    ('<3', 129505),    ('^^', 128516),    (':lol:', 128516),    (':love:', 128525),    (':mad:', 128544),    (':mrgreen:', 128519),    (':|', 128528),    (':neutral:', 128528),    (':question:', 129299),    (':P', 128539),    (':p', 128539),    (':razz:', 128539),    (':redface:', 128563),    (':rolleyes:', 128530),    (':(', 128577),    (':sad:', 128577),    (':)', 128578),    (':smile:', 128578),    (':O', 128562),    (':o', 128562),    (':surprised:', 128562),    (':thumbdown:', 128078),    (':thumbup:', 128077),    (':twisted:', 129314),    (';)', 128521),    (':wink:', 128521) ) , r as (       SELECT m."Id", public.replace_agg(m."Content", emoticon, CHR(CAST(code_point AS INTEGER)) ORDER BY LENGTH(emoticon) DESC) AS replaced_content       FROM helpdesk."RoomEvents" m       JOIN emoticons ON m."Content" LIKE CONCAT('%', emoticons.emoticon, '%')       GROUP BY m."Id" ) UPDATE helpdesk."RoomEvents" SET "Content" = r.replaced_content FROM r WHERE r."Id" = "RoomEvents"."Id";
-- 202406251544272_ExtendComplaintRoom
ALTER TABLE "helpdesk"."Rooms" ADD "LastEventDate" timestamp;
ALTER TABLE "helpdesk"."Rooms" ADD "CurrentIssue_Id" uuid;
CREATE INDEX "Rooms_IX_CurrentIssue_Id" ON "helpdesk"."Rooms" ("CurrentIssue_Id");
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_helpdesk.RoomEvents_CurrentIssue_Id" FOREIGN KEY ("CurrentIssue_Id") REFERENCES "helpdesk"."RoomEvents" ("Id");
-- 202407181540418_ThumbnailPhotoHash
ALTER TABLE "helpdesk"."RoomEvents" ADD "ResolvedBy_Id" uuid;
CREATE INDEX "RoomEvents_IX_ResolvedBy_Id" ON "helpdesk"."RoomEvents" ("ResolvedBy_Id");
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.RoomEvents_ResolvedBy_Id" FOREIGN KEY ("ResolvedBy_Id") REFERENCES "helpdesk"."RoomEvents" ("Id");
-- 202411121659474_AdditionalEmailAddresses
-- TicketMailReceivingAddresses as the later migrations and the model continue from it; as written with the columns of another version (Email, MailReceivingAddressType, Order, TicketId).
ALTER TABLE "helpdesk"."EmailStamps" DROP CONSTRAINT IF EXISTS "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id";
CREATE TABLE "helpdesk"."TicketMailReceivingAddresses" ("TicketId" uuid NOT NULL, "Order" int4 NOT NULL, "Email" text, "Type" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketMailReceivingAddresses" PRIMARY KEY ("TicketId", "Order"));
CREATE INDEX "TicketMailReceivingAddresses_IX_TicketId" ON "helpdesk"."TicketMailReceivingAddresses" ("TicketId");
CREATE INDEX "TicketMailReceivingAddresses_IX_Email" ON "helpdesk"."TicketMailReceivingAddresses" ("Email");
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceChangedCondition_Argument" TYPE text USING CAST("TicketSourceChangedCondition_Argument" AS text);
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceChangedCondition_Argument" DROP NOT NULL;
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceChangedCondition_Argument" DROP DEFAULT;
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceCondition_Argument" TYPE text USING CAST("TicketSourceCondition_Argument" AS text);
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceCondition_Argument" DROP NOT NULL;
ALTER TABLE "helpdesk"."AutomationConditions" ALTER COLUMN "TicketSourceCondition_Argument" DROP DEFAULT;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
UPDATE helpdesk."AutomationConditions" SET "TicketSourceCondition_Operator" = CASE WHEN "TicketSourceCondition_Operator"=0 AND "TicketSourceCondition_Argument"='0' THEN 1 WHEN "TicketSourceCondition_Operator"=0 AND "TicketSourceCondition_Argument"='1' THEN 0 WHEN "TicketSourceCondition_Operator"=1 AND "TicketSourceCondition_Argument"='0' THEN 0 WHEN "TicketSourceCondition_Operator"=1 AND "TicketSourceCondition_Argument"='1' THEN 1 ELSE "TicketSourceCondition_Operator" END, "TicketSourceCondition_Argument" = NULL WHERE type = 'TicketSourceCondition' AND "TicketSourceCondition_Argument" IN ('0', '1');
UPDATE helpdesk."AutomationConditions" SET "TicketSourceChangedCondition_Operator" = CASE WHEN "TicketSourceChangedCondition_Operator"=0 AND "TicketSourceChangedCondition_Argument"='0' THEN 1 WHEN "TicketSourceChangedCondition_Operator"=0 AND "TicketSourceChangedCondition_Argument"='1' THEN 0 WHEN "TicketSourceChangedCondition_Operator"=1 AND "TicketSourceChangedCondition_Argument"='0' THEN 0 WHEN "TicketSourceChangedCondition_Operator"=1 AND "TicketSourceChangedCondition_Argument"='1' THEN 1 ELSE "TicketSourceChangedCondition_Operator" END, "TicketSourceChangedCondition_Argument" = NULL WHERE type = 'TicketSourceChangedCondition' AND "TicketSourceChangedCondition_Argument" IN ('0', '1');
ALTER TABLE "helpdesk"."TicketMailReceivingAddresses" ADD CONSTRAINT "FK_helpdesk.TicketMailReceivingAddresses_helpdesk.Tickets_Ticke" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id");
-- 202411291145276_SetCascadeToTicketEventForeignKeys
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."AutomationActionRuns"') AND attname IN ('AutomationAction_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."AutomationActionRuns"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."AutomationActionRuns" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."AutomationActionRuns"') AND attname IN ('TicketEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."AutomationActionRuns"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."AutomationActionRuns" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketAutomationActionErrors"') AND attname IN ('TicketAutomationActionFailed_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketAutomationActionErrors"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketAutomationActionErrors" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEvents"') AND attname IN ('EventOrigin_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEvents"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEvents" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('FreeWorkDayFinished_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('FreeWorkDayStarted_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketAssigneeChangedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketCategoryChangedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketCommentAddedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketCreatedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketDeletedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketPriorityChangedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketRequesterChangedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('TicketStatusChangedEvent_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('ToUserGroup_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('UserAdded_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('FromUserGroup_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('UserRemoved_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('WeekDayWorkHoursFinished_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND attname IN ('WeekDayWorkHoursStarted_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."TicketMetricEventOrigins"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."Notifications"') AND attname IN ('AutomationActionRun_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."Notifications"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."Notifications" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"helpdesk"."Notifications"') AND attname IN ('AutomationRun_Id'))::int2[] AS k) keys WHERE contype = 'f' AND conrelid = to_regclass('"helpdesk"."Notifications"') AND conkey @> k AND conkey <@ k LOOP EXECUTE 'ALTER TABLE "helpdesk"."Notifications" DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$;
ALTER TABLE "helpdesk"."AutomationActionRuns" DROP CONSTRAINT IF EXISTS "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id";
ALTER TABLE "helpdesk"."AutomationActionRuns" DROP CONSTRAINT IF EXISTS "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id";
ALTER TABLE "helpdesk"."TicketAutomationActionErrors" DROP CONSTRAINT IF EXISTS "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_";
ALTER TABLE "helpdesk"."TicketMetricEvents" DROP CONSTRAINT IF EXISTS "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "FreeWorkDayFinished_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "FreeWorkDayStarted_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketAssigneeChangedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketCategoryChangedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketCommentAddedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketCreatedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketDeletedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketPriorityChangedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketRequesterChangedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "TicketStatusChangedEvent_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "UserGroupAdded_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "UserAdded_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "UserGroupRemoved_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "UserRemoved_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "WeekDayWorkHoursFinished_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "WeekDayWorkHoursStarted_FK";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat";
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" DROP CONSTRAINT IF EXISTS "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun";
ALTER TABLE "helpdesk"."AutomationActionRuns" ADD CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionRuns" ADD CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAutomationActionErrors" ADD CONSTRAINT "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_" FOREIGN KEY ("TicketAutomationActionFailed_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin" FOREIGN KEY ("EventOrigin_Id") REFERENCES "helpdesk"."TicketMetricEventOrigins" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FreeWorkDayFinished_FK" FOREIGN KEY ("FreeWorkDayFinished_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FreeWorkDayStarted_FK" FOREIGN KEY ("FreeWorkDayStarted_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketAssigneeChangedEvent_FK" FOREIGN KEY ("TicketAssigneeChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCategoryChangedEvent_FK" FOREIGN KEY ("TicketCategoryChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCommentAddedEvent_FK" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketCreatedEvent_FK" FOREIGN KEY ("TicketCreatedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketDeletedEvent_FK" FOREIGN KEY ("TicketDeletedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketPriorityChangedEvent_FK" FOREIGN KEY ("TicketPriorityChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketRequesterChangedEvent_FK" FOREIGN KEY ("TicketRequesterChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "TicketStatusChangedEvent_FK" FOREIGN KEY ("TicketStatusChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserGroupAdded_FK" FOREIGN KEY ("ToUserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserAdded_FK" FOREIGN KEY ("UserAdded_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserGroupRemoved_FK" FOREIGN KEY ("FromUserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "UserRemoved_FK" FOREIGN KEY ("UserRemoved_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "WeekDayWorkHoursFinished_FK" FOREIGN KEY ("WeekDayWorkHoursFinished_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "WeekDayWorkHoursStarted_FK" FOREIGN KEY ("WeekDayWorkHoursStarted_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat" FOREIGN KEY ("AutomationActionRun_Id") REFERENCES "helpdesk"."AutomationActionRuns" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id") ON DELETE CASCADE;
-- 202412171701241_DROP_To_Id_Not_Null_When_Outgoing

                DO $$ 
                BEGIN
                    IF EXISTS (SELECT 1 FROM pg_constraint WHERE conname = 'To_Id_Not_Null_When_Outgoing') THEN
                        ALTER TABLE helpdesk."EmailStamps" DROP CONSTRAINT "To_Id_Not_Null_When_Outgoing";
                    END IF;
                END $$;
-- 202504080913073_CustomField
-- CustomFieldFormItems as the later migrations and the model continue from it; as written with the columns of another version (CustomFieldFormId, CustomFieldId, FormTag, Hidden, Id, Note, Order, Weight).
-- CustomFields as the later migrations and the model continue from it; as written with the columns of another version (Config, CreationDate, CreatorUser_Id, Description, DisplayModeString, EmailAlertConditionType, EmailAlertOrganization, Id, IsDeleted, LastUpdateDate, LastUpdateUser_Id, Name, RequestedPropertyKey, Type, Weight).

                DO $$ 
                BEGIN
                    IF EXISTS (SELECT 1 FROM pg_tables WHERE schemaname = 'helpdesk' AND tablename = 'TicketCustomFields') THEN
                        ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "NewDescription";
                        ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "OldDescription";
                        ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "NewTicketCustomFieldValue";
                        ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "OldTicketCustomFieldValue";
                        ALTER TABLE "helpdesk"."TicketEvents" DROP COLUMN "TicketCustomField_Id";

                        ALTER TABLE "helpdesk"."CustomFieldForms" DROP COLUMN "DescriptionHidden";

                        DROP TABLE "helpdesk"."CustomFieldFormItems";
                        DROP TABLE "helpdesk"."TicketCustomFields";
                        DROP TABLE "helpdesk"."CustomFields";
                    END IF;
                END $$;
CREATE TABLE "helpdesk"."CustomFieldFormItems" ("Id" uuid NOT NULL, "CustomFieldFormId" uuid NOT NULL, "Order" int4 NOT NULL, "IsRequired" bool NOT NULL, "Type" int4 NOT NULL, "CustomFieldId" uuid, "InformationLabel" text, "InformationContent" text, CONSTRAINT "PK_helpdesk.CustomFieldFormItems" PRIMARY KEY ("Id"));
CREATE INDEX "CustomFieldFormItems_IX_CustomFieldFormId" ON "helpdesk"."CustomFieldFormItems" ("CustomFieldFormId");
CREATE INDEX "CustomFieldFormItems_IX_CustomFieldId" ON "helpdesk"."CustomFieldFormItems" ("CustomFieldId");
CREATE TABLE "helpdesk"."CustomFields" ("Id" uuid NOT NULL, "Name" text NOT NULL, "Placeholder" text, "Visibility" int4 NOT NULL, "Type" int4 NOT NULL, "DecimalPrecision" int4, "DefaultValue" text, "SelectionItems" text, "IsDeleted" bool NOT NULL, "CreationDate" timestamp NOT NULL, "LastUpdateDate" timestamp NOT NULL, "LegacyName" text, "Discriminator" varchar(128) NOT NULL, "CreatorUser_Id" int4, "LastUpdateUser_Id" int4, CONSTRAINT "PK_helpdesk.CustomFields" PRIMARY KEY ("Id"));
CREATE INDEX "CustomFields_IX_CreatorUser_Id" ON "helpdesk"."CustomFields" ("CreatorUser_Id");
CREATE INDEX "CustomFields_IX_LastUpdateUser_Id" ON "helpdesk"."CustomFields" ("LastUpdateUser_Id");
CREATE TABLE "helpdesk"."TicketCustomFields" ("Id" uuid NOT NULL, "Ticket_Id" uuid NOT NULL, "CustomField_Id" uuid NOT NULL, "TextValue" text, "NumberIntValue" int4, "NumberDecimalValue" numeric(18,2), "BoolValue" bool, "DateTimeValue" timestamp, CONSTRAINT "PK_helpdesk.TicketCustomFields" PRIMARY KEY ("Id"));
CREATE UNIQUE INDEX "TicketCustomFields_IX_Ticket_Id_CustomField_Id" ON "helpdesk"."TicketCustomFields" ("Ticket_Id", "CustomField_Id");
CREATE INDEX "TicketCustomFields_IX_CustomField_Id" ON "helpdesk"."TicketCustomFields" ("CustomField_Id");
CREATE INDEX "TicketCustomFields_IX_TextValue" ON "helpdesk"."TicketCustomFields" ("TextValue");
CREATE INDEX "TicketCustomFields_IX_NumberIntValue" ON "helpdesk"."TicketCustomFields" ("NumberIntValue");
CREATE INDEX "TicketCustomFields_IX_NumberDecimalValue" ON "helpdesk"."TicketCustomFields" ("NumberDecimalValue");
CREATE INDEX "TicketCustomFields_IX_BoolValue" ON "helpdesk"."TicketCustomFields" ("BoolValue");
CREATE INDEX "TicketCustomFields_IX_DateTimeValue" ON "helpdesk"."TicketCustomFields" ("DateTimeValue");
CREATE UNIQUE INDEX "CustomFields_IX_Name" ON helpdesk."CustomFields" USING btree ("Name" COLLATE pg_catalog."default" ASC NULLS LAST) WHERE "IsDeleted" = False;
ALTER TABLE "helpdesk"."CustomFieldForms" ADD "DescriptionHidden" bool NOT NULL DEFAULT FALSE;
ALTER TABLE "helpdesk"."TicketEvents" ADD "NewDescription" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "OldDescription" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "NewTicketCustomFieldValue" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "OldTicketCustomFieldValue" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "CustomField_Id" uuid;
CREATE INDEX "TicketEvents_IX_CustomField_Id" ON "helpdesk"."TicketEvents" ("CustomField_Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.CustomFields_CustomField_Id" FOREIGN KEY ("CustomField_Id") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."CustomFieldFormItems" ADD CONSTRAINT "FK_helpdesk.CustomFieldFormItems_helpdesk.CustomFields_CustomFi" FOREIGN KEY ("CustomFieldId") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."CustomFieldFormItems" ADD CONSTRAINT "FK_helpdesk.CustomFieldFormItems_helpdesk.CustomFieldForms_Cust" FOREIGN KEY ("CustomFieldFormId") REFERENCES "helpdesk"."CustomFieldForms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CustomFields" ADD CONSTRAINT "FK_helpdesk.CustomFields_interoperability.Users_CreatorUser_Id" FOREIGN KEY ("CreatorUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."CustomFields" ADD CONSTRAINT "FK_helpdesk.CustomFields_interoperability.Users_LastUpdateUser_" FOREIGN KEY ("LastUpdateUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketCustomFields" ADD CONSTRAINT "FK_helpdesk.TicketCustomFields_helpdesk.CustomFields_CustomFiel" FOREIGN KEY ("CustomField_Id") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."TicketCustomFields" ADD CONSTRAINT "FK_helpdesk.TicketCustomFields_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
-- 202504101158470_FileUploadDate
ALTER TABLE "helpdesk"."Files" ADD "UploadDate" timestamp NOT NULL DEFAULT CAST('0001-01-01 00:00:00.000000' AS timestamp);

            WITH tickets AS MATERIALIZED (
	            SELECT 	"Id" AS ticket_id
	            FROM	helpdesk."Tickets"
	            WHERE	"Deleted" = true
	            AND		"Subject" != ''
            )
            ,ticket_links AS MATERIALIZED (
	            SELECT 	tl."Id" AS ticket_link_id
	            FROM	helpdesk."TicketLinks" tl
	            JOIN	tickets t
	            ON		tl."Source_Id" = t.ticket_id
	            WHERE	tl."Deleted" = false
	            UNION
	            SELECT 	tl."Id" AS ticket_link_id
	            FROM	helpdesk."TicketLinks" tl
	            JOIN	tickets t
	            ON		tl."Target_Id" = t.ticket_id
	            WHERE	tl."Deleted" = false
            )
            ,ticket_events AS MATERIALIZED (
	            SELECT 	te."Id" AS ticket_event_id
	            FROM	helpdesk."TicketEvents" te
	            JOIN	tickets t
	            ON		te."Ticket_Id" = t.ticket_id
	            WHERE	te."Type" != 15 -- TicketDeleted
            )
            ,ticket_metric_events AS MATERIALIZED (
	            SELECT 	tme."Id" AS ticket_metric_event_id
	            FROM	helpdesk."TicketMetricEvents" tme
	            JOIN	tickets t
	            ON		tme."Ticket_Id" = t.ticket_id		
            ) 
            ,ticket_approval_path_positions AS MATERIALIZED (
	            SELECT 	distinct a."TicketId" AS ticket_id
	            FROM	helpdesk."TicketApprovalPathPositions" a
	            JOIN	tickets t
	            ON		a."TicketId" = t.ticket_id	
            )
            ,files AS MATERIALIZED (
	            SELECT 	f."Id" AS file_id
	            FROM	helpdesk."Files" f
	            JOIN	tickets t
	            ON		f."Ticket_Id" = t.ticket_id
	            WHERE	NOT EXISTS(SELECT 1 FROM helpdesk."Articles" WHERE "Cover_Id" = f."Id")
	            AND		NOT EXISTS(SELECT 1 FROM helpdesk."Articles" WHERE "OriginalCover_Id" = f."Id")
	            UNION
	            SELECT 	f."Id" AS file_id
	            FROM	helpdesk."Files" f
	            JOIN	ticket_events te
	            ON		f."TicketCommentAddedEvent_Id" = te.ticket_event_id
	            WHERE	NOT EXISTS(SELECT 1 FROM helpdesk."Articles" WHERE "Cover_Id" = f."Id")
	            AND		NOT EXISTS(SELECT 1 FROM helpdesk."Articles" WHERE "OriginalCover_Id" = f."Id")
            )
            -- DELETE CASCADE: AutomationActionFiles, Thumbnails, Files
            ,delete_files AS MATERIALIZED ( 
	            DELETE FROM helpdesk."Files"
	            WHERE	"Id" IN (SELECT file_id FROM files)
            )
            ,delete_file_datas AS MATERIALIZED ( 
	            DELETE FROM helpdesk."FileDatas"
	            WHERE	"Id" IN (SELECT file_id FROM files)
            )
            ,delete_ticket_approval_path_positions AS MATERIALIZED (
	            DELETE FROM helpdesk."TicketApprovalPathPositions"
	            WHERE	"TicketId" IN (SELECT ticket_id FROM ticket_approval_path_positions)
            )
            ,delete_ticket_metric_events AS MATERIALIZED (
	            DELETE FROM helpdesk."TicketMetricEvents"
	            WHERE	"Id" IN (SELECT ticket_metric_event_id FROM ticket_metric_events)
            )
            -- DELETE CASCADE: TicketCommentAddedEventArticles, Files, EmailStamps, AutomationActionRuns, TicketAutomationActionErrors, TicketMetricEventOrigins
            ,delete_ticket_events AS MATERIALIZED (
	            DELETE FROM helpdesk."TicketEvents"
	            WHERE	"Id" IN (SELECT ticket_event_id FROM ticket_events)
            )
            ,update_ticket_links AS MATERIALIZED (
	            UPDATE  helpdesk."TicketLinks"
	            SET		"Deleted" = true
	            FROM	ticket_links 
	            WHERE	"Id" = ticket_link_id
            )
            ,update_tickets AS MATERIALIZED (
	            UPDATE	helpdesk."Tickets" 
	            SET		"Subject" = ''
		            ,	"Description" = ''
	            FROM	tickets 
	            WHERE	"Id" = ticket_id
            ) 
            SELECT 1;
UPDATE helpdesk."Articles"
SET "Cover_Id" = NULL, "OriginalCover_Id" = NULL
WHERE "Deleted" = True;
DELETE FROM helpdesk."Files"
WHERE "Article_Image_Id" IN (SELECT "Id" FROM helpdesk."Articles" WHERE "Deleted" = True);
DELETE FROM helpdesk."Files"
WHERE "Article_Attachment_Id" IN (SELECT "Id" FROM helpdesk."Articles" WHERE "Deleted" = True);
-- 202505081346457_TicketRelatedDeviceDepartmentViewCondition
CREATE TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Department.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRelatedDeviceDepartmentViewCondition" PRIMARY KEY ("ViewConditions.Id", "Department.Id"));
CREATE INDEX "TicketRelatedDeviceDepartmentViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRelatedDeviceDepartmentViewCondition_IX_Department.Id" ON "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("Department.Id");
ALTER TABLE "helpdesk"."ViewConditions" ADD "TicketRelatedDeviceDepartmentViewCondition_Operator" int4;
ALTER TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceDepartmentViewCondition_helpdesk" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceDepartmentViewCondition_interope" FOREIGN KEY ("Department.Id") REFERENCES "interoperability"."Departments" ("Id") ON DELETE CASCADE;
-- 202510031001257_FixedAssets
-- TicketAssets as the later migrations and the model continue from it; as written with the columns of another version (FixedAssetId, Source, TicketId).
CREATE TABLE "helpdesk"."TicketAssets" ("TicketId" uuid NOT NULL, "FixedAssetId" int4 NOT NULL, "Order" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssets" PRIMARY KEY ("TicketId", "FixedAssetId"));
CREATE INDEX "TicketAssets_IX_TicketId" ON "helpdesk"."TicketAssets" ("TicketId");
CREATE INDEX "TicketAssets_IX_FixedAssetId" ON "helpdesk"."TicketAssets" ("FixedAssetId");
ALTER TABLE "helpdesk"."CustomFieldForms" ADD "ShowRelatedAssets" bool NOT NULL DEFAULT TRUE;
ALTER TABLE "helpdesk"."CustomFieldForms" ADD "RelatedAssetsOnNewTicketForm" int4 NOT NULL DEFAULT 0;
ALTER TABLE "helpdesk"."TicketEvents" ADD "FixedAssetId" int4;
CREATE INDEX "TicketEvents_IX_FixedAssetId" ON "helpdesk"."TicketEvents" ("FixedAssetId");
ALTER TABLE "helpdesk"."TicketAssets" ADD CONSTRAINT "FK_helpdesk.TicketAssets_helpdesk.Tickets_TicketId" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
-- 202511181629449_UserRoleNv
-- 202602171320359_AddNewNotifications
ALTER TABLE "helpdesk"."Notifications" ADD "TicketEvent_Id" uuid;
CREATE INDEX "Notifications_IX_TicketEvent_Id" ON "helpdesk"."Notifications" ("TicketEvent_Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id");
-- 202605201610248_OrderInViewCondition
ALTER TABLE "helpdesk"."ViewConditions" ADD "Order" int4 NOT NULL DEFAULT 0;
-- 202606241616286_SearchPhrasesFields
ALTER TABLE "helpdesk"."Tickets" RENAME COLUMN "Description" TO "DescriptionSearchPhrases";
ALTER TABLE "helpdesk"."TicketEvents" RENAME COLUMN "TicketCommentAddedEvent_Content" TO "TicketCommentAddedEvent_ContentSearchPhrases";
ALTER TABLE "helpdesk"."Tickets" ADD "Description" text;
ALTER TABLE "helpdesk"."TicketEvents" ADD "TicketCommentAddedEvent_Content" text;
-- 202607171540468_ForceToRescheduleSlaJob
DELETE FROM helpdesk."CacheEntries" WHERE "Id" = 'QuartzReschedule';
-- 202609031448417_FullTextSearchFix
CREATE OR REPLACE FUNCTION helpdesk."NormalizeText"(input text)
                    RETURNS text AS
                $BODY$
                BEGIN
                    RETURN  lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ' '::text, 'g'::text));
                END;
                $BODY$
                    LANGUAGE plpgsql IMMUTABLE
                    COST 100;
REINDEX INDEX helpdesk."Tickets_IX_Subject_Normalized";
REINDEX INDEX helpdesk."Tickets_IX_Subject_Normalized_Trgm";
REINDEX INDEX helpdesk."Tickets_IX_Description_Normalized";
REINDEX INDEX helpdesk."Tickets_IX_Description_Normalized_Trgm";
REINDEX INDEX helpdesk."Articles_IX_Content_Normalized";
REINDEX INDEX helpdesk."Articles_IX_Content_Normalized_Trgm";
REINDEX INDEX helpdesk."Articles_IX_Title_Normalized";
REINDEX INDEX helpdesk."Articles_IX_Title_Normalized_Trgm";
REINDEX INDEX helpdesk."PrivateMessages_IX_Content_Normalized";
REINDEX INDEX helpdesk."PrivateMessages_IX_Content_Normalized_Trgm";
REINDEX INDEX helpdesk."RoomEvents_IX_Content_Normalized";
REINDEX INDEX helpdesk."RoomEvents_IX_Content_Normalized_Trgm";
REINDEX INDEX helpdesk."Files_IX_Name_Normalized";
REINDEX INDEX helpdesk."Files_IX_Name_Normalized_Trgm";
REINDEX INDEX helpdesk."TicketEvents_IX_Content_Normalized";
REINDEX INDEX helpdesk."TicketEvents_IX_Content_Normalized_Trgm";
-- The current model's keys and indexes: the migrations above leave several under the names of other
-- versions (and a few without the delete rule the model gives them); the migrations that follow,
-- made from the model, drop and add them by the names Entity Framework gives them from it.
ALTER TABLE helpdesk."TicketCommentAddedEventArticles" DROP CONSTRAINT "PK_helpdesk.CommentArticleLinks", ADD CONSTRAINT "PK_helpdesk.TicketCommentAddedEventArticles" PRIMARY KEY ("TicketCommentAddedEvent_Id", "Article_Id");
ALTER TABLE helpdesk."Absences" RENAME CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id" TO "FK_helpdesk.Absences_interoperability.Users_AbsentUser_Id";
ALTER TABLE helpdesk."Absences" RENAME CONSTRAINT "FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id" TO "FK_helpdesk.Absences_interoperability.Users_ReplacementUser_Id";
ALTER TABLE helpdesk."AddTicketWatcherActionUsers" DROP CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Actions_AddTic";
ALTER TABLE helpdesk."AddTicketWatcherActionUsers" ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.AutomationActi" FOREIGN KEY ("AddTicketWatcherAction_Id") REFERENCES helpdesk."AutomationActions"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."AddTicketWatcherActionUsers" RENAME CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id" TO "FK_helpdesk.AddTicketWatcherActionUsers_interoperability.Users_";
ALTER TABLE helpdesk."Articles" RENAME CONSTRAINT "FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id" TO "FK_helpdesk.Articles_interoperability.Users_LastUpdateUser_Id";
ALTER TABLE helpdesk."AssigneeGroupsMetricCondition" RENAME CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U" TO "FK_helpdesk.AssigneeGroupsMetricCondition_interoperability.User";
ALTER TABLE helpdesk."AssigneeMetricCondition" RENAME CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id" TO "FK_helpdesk.AssigneeMetricCondition_interoperability.Users_User";
ALTER TABLE helpdesk."AutomationActionRuns" RENAME CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id" TO "FK_helpdesk.AutomationActionRuns_helpdesk.AutomationActions_Aut";
ALTER TABLE helpdesk."AutomationActionRuns" RENAME CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.AutomationRuns_AutomationRun_Id" TO "FK_helpdesk.AutomationActionRuns_helpdesk.AutomationRuns_Automa";
ALTER TABLE helpdesk."AutomationActionRuns" RENAME CONSTRAINT "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id" TO "FK_helpdesk.AutomationActionRuns_helpdesk.TicketEvents_TicketEv";
ALTER TABLE helpdesk."AutomationActions" RENAME CONSTRAINT "FK_helpdesk.Actions_helpdesk.Automations_Automation_Id" TO "FK_helpdesk.AutomationActions_helpdesk.Automations_Automation_I";
ALTER TABLE helpdesk."AutomationActions" RENAME CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id" TO "FK_helpdesk.AutomationActions_interoperability.Devices_RelatedD";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged" TO "FK_helpdesk.AutomationConditions_interoperability.Users_Assigne";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi" TO "FK_helpdesk.AutomationConditions_interoperability.Users_Assig_2";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_AssigneeGroupChangedCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.UserGroups_As";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_AssigneeGroupCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.UserGroups__2";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.Conditions_helpdesk.Automations_Automation_Id" TO "FK_helpdesk.AutomationConditions_helpdesk.Automations_Automatio";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_RelatedDeviceChangedCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.Devices_Relat";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_RelatedDeviceCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.Devices_Rel_2";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe" TO "FK_helpdesk.AutomationConditions_interoperability.Departments_R";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange" TO "FK_helpdesk.AutomationConditions_interoperability.Users_Request";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit" TO "FK_helpdesk.AutomationConditions_interoperability.Users_Reque_2";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_RequesterGroupChangedCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.UserGroups__3";
ALTER TABLE helpdesk."AutomationConditions" RENAME CONSTRAINT "FK_RequesterGroupCondition_Argument_Id" TO "FK_helpdesk.AutomationConditions_interoperability.UserGroups__4";
ALTER TABLE helpdesk."AutomationRuns" DROP CONSTRAINT "FK_helpdesk.AutomationRuns_helpdesk.Automations_Id";
ALTER TABLE helpdesk."CategoryCategoryTicketAssignmentConditions" RENAME CONSTRAINT "FKTACID" TO "FK_helpdesk.CategoryCategoryTicketAssignmentConditions_helpdesk";
ALTER TABLE helpdesk."CategoryCategoryTicketAssignmentConditions" RENAME CONSTRAINT "FKCID" TO "FK_helpdesk.CategoryCategoryTicketAssignmentConditions_helpde_2";
ALTER TABLE helpdesk."ConversationStatus" RENAME CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id" TO "FK_helpdesk.ConversationStatus_interoperability.Users_Interlocu";
ALTER TABLE helpdesk."ConversationStatus" DROP CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Rooms_Room_Id";
ALTER TABLE helpdesk."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES helpdesk."Rooms"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."ConversationStatus" RENAME CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id" TO "FK_helpdesk.ConversationStatus_interoperability.Users_User_Id";
ALTER TABLE helpdesk."CustomFieldForms" RENAME CONSTRAINT "FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id" TO "FK_helpdesk.CustomFieldForms_interoperability.Users_Creator_Id";
ALTER TABLE helpdesk."DepartmentDepartmentTicketAssignmentConditions" RENAME CONSTRAINT "FKDTACID" TO "FK_helpdesk.DepartmentDepartmentTicketAssignmentConditions_help";
ALTER TABLE helpdesk."DepartmentDepartmentTicketAssignmentConditions" RENAME CONSTRAINT "FKDID" TO "FK_helpdesk.DepartmentDepartmentTicketAssignmentConditions_inte";
ALTER TABLE helpdesk."EmailStamps" RENAME CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_From_Id" TO "FK_helpdesk.EmailStamps_interoperability.Users_From_Id";
ALTER TABLE helpdesk."EmailStamps" RENAME CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Users_To_Id" TO "FK_helpdesk.EmailStamps_interoperability.Users_To_Id";
ALTER TABLE helpdesk."FavoriteContacts" RENAME CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id" TO "FK_helpdesk.FavoriteContacts_interoperability.Users_FavoriteUse";
ALTER TABLE helpdesk."FavoriteContacts" RENAME CONSTRAINT "FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id" TO "FK_helpdesk.FavoriteContacts_interoperability.Users_User_Id";
ALTER TABLE helpdesk."Files" DROP CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Attachment_Id";
ALTER TABLE helpdesk."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Attachment_Id" FOREIGN KEY ("Article_Attachment_Id") REFERENCES helpdesk."Articles"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."Files" RENAME CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Id" TO "FK_helpdesk.Files_helpdesk.Articles_Article_Image_Id";
ALTER TABLE helpdesk."Filters" RENAME CONSTRAINT "FK_helpdesk.Filters_helpdesk.Users_Assignee_Id" TO "FK_helpdesk.Filters_interoperability.Users_Assignee_Id";
ALTER TABLE helpdesk."Filters" DROP CONSTRAINT "FK_interoperability.Filters_helpdesk.Users_User_Id";
ALTER TABLE helpdesk."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_interoperability.Users_Initiator_Id" FOREIGN KEY ("Initiator_Id") REFERENCES interoperability."Users"("Id");
ALTER TABLE helpdesk."GlobalUserViews" RENAME CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id" TO "FK_helpdesk.GlobalUserViews_interoperability.Users_User_Id";
ALTER TABLE helpdesk."MessageEventUsers" RENAME CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id" TO "FK_helpdesk.MessageEventUsers_interoperability.Users_User_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id" TO "FK_helpdesk.Notifications_interoperability.Users_AbsentUser_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id" TO "FK_helpdesk.Notifications_interoperability.Users_Assignee_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id" TO "FK_helpdesk.Notifications_interoperability.Users_CommentAuthor_";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Creator_Id" TO "FK_helpdesk.Notifications_interoperability.Users_Creator_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated" TO "FK_helpdesk.Notifications_interoperability.Users_DisabledOrNotA";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id" TO "FK_helpdesk.Notifications_interoperability.Users_NewAssignee_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id" TO "FK_helpdesk.Notifications_interoperability.Users_NewRequester_I";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id" TO "FK_helpdesk.Notifications_interoperability.Users_OldAssignee_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id" TO "FK_helpdesk.Notifications_interoperability.Users_OldRequester_I";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id" TO "FK_helpdesk.Notifications_interoperability.Users_OriginUser_Id";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1" TO "FK_helpdesk.Notifications_interoperability.Users_OriginUser_I_2";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2" TO "FK_helpdesk.Notifications_interoperability.Users_OriginUser_I_3";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_RecipientId" TO "FK_helpdesk.Notifications_interoperability.Users_RecipientId";
ALTER TABLE helpdesk."Notifications" RENAME CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Users_Requester_Id" TO "FK_helpdesk.Notifications_interoperability.Users_Requester_Id";
ALTER TABLE helpdesk."Notifications" DROP CONSTRAINT "FK_helpdesk.Notifications_helpdesk.TicketEvents_TicketEvent_Id";
ALTER TABLE helpdesk."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES helpdesk."TicketEvents"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."PrivateMessages" RENAME CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id" TO "FK_helpdesk.PrivateMessages_interoperability.Users_Receiver_Id";
ALTER TABLE helpdesk."PrivateMessages" RENAME CONSTRAINT "FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id" TO "FK_helpdesk.PrivateMessages_interoperability.Users_Sender_Id";
ALTER TABLE helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups" RENAME CONSTRAINT "FKRUGTACID" TO "FK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGro";
ALTER TABLE helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups" RENAME CONSTRAINT "FKUGID" TO "FK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserG_2";
ALTER TABLE helpdesk."RequestorGroupsMetricCondition" RENAME CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_" TO "FK_helpdesk.RequestorGroupsMetricCondition_interoperability.Use";
ALTER TABLE helpdesk."RequestorMetricCondition" RENAME CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id" TO "FK_helpdesk.RequestorMetricCondition_interoperability.Users_Use";
ALTER TABLE helpdesk."RoomConversationStatusUsers" RENAME CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id" TO "FK_helpdesk.RoomConversationStatusUsers_interoperability.Users_";
ALTER TABLE helpdesk."RoomEvents" RENAME CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id" TO "FK_helpdesk.RoomEvents_interoperability.Users_NewManager_Id";
ALTER TABLE helpdesk."RoomEvents" RENAME CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id" TO "FK_helpdesk.RoomEvents_interoperability.Users_Sender_Id";
ALTER TABLE helpdesk."RoomEvents" RENAME CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id" TO "FK_helpdesk.RoomEvents_interoperability.Users_UserAdded_Id";
ALTER TABLE helpdesk."RoomEvents" RENAME CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id" TO "FK_helpdesk.RoomEvents_interoperability.Users_UserLeft_Id";
ALTER TABLE helpdesk."RoomUsers" RENAME CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Users_User_Id" TO "FK_helpdesk.RoomUsers_interoperability.Users_User_Id";
ALTER TABLE helpdesk."Rooms" RENAME CONSTRAINT "FK_helpdesk.Rooms_helpdesk.Users_Manager_Id" TO "FK_helpdesk.Rooms_interoperability.Users_Manager_Id";
ALTER TABLE helpdesk."TicketAssigneeGroupViewCondition" RENAME CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup" TO "FK_helpdesk.TicketAssigneeGroupViewCondition_interoperability.U";
ALTER TABLE helpdesk."TicketAssignments" RENAME CONSTRAINT "FK_interoperability.TicketAssignments_interoperability.Users_Us" TO "FK_helpdesk.TicketAssignments_interoperability.Users_User_Id";
ALTER TABLE helpdesk."TicketAssignmentsViewCondition" RENAME CONSTRAINT "FK_interoperability.TicketAssignmentsViewCondition_interoperabi" TO "FK_helpdesk.TicketAssignmentsViewCondition_interoperability.Use";
ALTER TABLE helpdesk."TicketCategoryViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.Categories_Cat";
ALTER TABLE helpdesk."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.Categories_Cat" FOREIGN KEY ("Categories.Id") REFERENCES helpdesk."Categories"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketCategoryViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.ViewConditions";
ALTER TABLE helpdesk."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES helpdesk."ViewConditions"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketCategoryVisibilityConditionCategories" RENAME CONSTRAINT "TicketCategoryVisibilityConditionCategories_Ticke_2" TO "FK_helpdesk.TicketCategoryVisibilityConditionCategories_helpd_2";
ALTER TABLE helpdesk."TicketCategoryVisibilityConditionCategories" RENAME CONSTRAINT "TicketCategoryVisibilityConditionCategories_Ticke_1" TO "FK_helpdesk.TicketCategoryVisibilityConditionCategories_helpdes";
ALTER TABLE helpdesk."TicketCommentAddedEventArticles" ADD CONSTRAINT "FK_helpdesk.TicketCommentAddedEventArticles_helpdesk.Articles_A" FOREIGN KEY ("Article_Id") REFERENCES helpdesk."Articles"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketCommentAddedEventArticles" RENAME CONSTRAINT "FK_helpdesk.CommentArticleLinks_helpdesk.TicketEvents_CommentId" TO "FK_helpdesk.TicketCommentAddedEventArticles_helpdesk.TicketEven";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id" TO "FK_helpdesk.TicketEvents_interoperability.Users_NewAssignee_Id";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id" TO "FK_helpdesk.TicketEvents_interoperability.Devices_NewRelatedDev";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id" TO "FK_helpdesk.TicketEvents_interoperability.Users_NewRequester_Id";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id" TO "FK_helpdesk.TicketEvents_interoperability.Users_OldAssignee_Id";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id" TO "FK_helpdesk.TicketEvents_interoperability.Devices_OldRelatedDev";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id" TO "FK_helpdesk.TicketEvents_interoperability.Users_OldRequester_Id";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_UserId" TO "FK_helpdesk.TicketEvents_interoperability.Users_User_Id";
ALTER TABLE helpdesk."TicketEvents" RENAME CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id" TO "FK_helpdesk.TicketEvents_interoperability.Users_Watcher_Id";
ALTER TABLE helpdesk."TicketLinks" DROP CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Source_Id";
ALTER TABLE helpdesk."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Source_Id" FOREIGN KEY ("Source_Id") REFERENCES helpdesk."Tickets"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketLinks" DROP CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Target_Id";
ALTER TABLE helpdesk."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Target_Id" FOREIGN KEY ("Target_Id") REFERENCES helpdesk."Tickets"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketLinks" RENAME CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Users_User_Id" TO "FK_helpdesk.TicketLinks_interoperability.Users_User_Id";
ALTER TABLE helpdesk."TicketMailReceivingAddresses" DROP CONSTRAINT "FK_helpdesk.TicketMailReceivingAddresses_helpdesk.Tickets_Ticke";
ALTER TABLE helpdesk."TicketMailReceivingAddresses" ADD CONSTRAINT "FK_helpdesk.TicketMailReceivingAddresses_helpdesk.Tickets_Ticke" FOREIGN KEY ("TicketId") REFERENCES helpdesk."Tickets"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "FreeWorkDayFinished_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.FreeWorkDays_Free";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "FreeWorkDayStarted_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.FreeWorkDays_Fr_2";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "UserGroupRemoved_FK" TO "FK_helpdesk.TicketMetricEventOrigins_interoperability.UserGro_2";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketAssigneeChangedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Tick";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketCategoryChangedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_2";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketCommentAddedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_3";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketCreatedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_4";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketDeletedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_5";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketPriorityChangedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_6";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketRequesterChangedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_7";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "TicketStatusChangedEvent_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_8";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "UserGroupAdded_FK" TO "FK_helpdesk.TicketMetricEventOrigins_interoperability.UserGroup";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "UserAdded_FK" TO "FK_helpdesk.TicketMetricEventOrigins_interoperability.Users_Use";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "UserRemoved_FK" TO "FK_helpdesk.TicketMetricEventOrigins_interoperability.Users_U_2";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "WeekDayWorkHoursFinished_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.WeekDayWorkHours_";
ALTER TABLE helpdesk."TicketMetricEventOrigins" RENAME CONSTRAINT "WeekDayWorkHoursStarted_FK" TO "FK_helpdesk.TicketMetricEventOrigins_helpdesk.WeekDayWorkHour_2";
ALTER TABLE helpdesk."TicketPriorityViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.Priorities_Pri";
ALTER TABLE helpdesk."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.Priorities_Pri" FOREIGN KEY ("Priorities.Id") REFERENCES helpdesk."Priorities"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketPriorityViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.ViewConditions";
ALTER TABLE helpdesk."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES helpdesk."ViewConditions"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketRelatedDeviceViewCondition" RENAME CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D" TO "FK_helpdesk.TicketRelatedDeviceViewCondition_interoperability.D";
ALTER TABLE helpdesk."TicketRelatedDeviceViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.ViewCondi";
ALTER TABLE helpdesk."TicketRelatedDeviceViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.ViewCondi" FOREIGN KEY ("ViewConditions.Id") REFERENCES helpdesk."ViewConditions"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketRequesterGroupViewCondition" RENAME CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou" TO "FK_helpdesk.TicketRequesterGroupViewCondition_interoperability.";
ALTER TABLE helpdesk."TicketRequesterGroupVisibilityConditionUserGroups" RENAME CONSTRAINT "FK_helpdesk.TicketCreatorGroupVisibilityConditionUserGroups_1" TO "FK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups_h";
ALTER TABLE helpdesk."TicketRequesterGroupVisibilityConditionUserGroups" RENAME CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2" TO "FK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups_2";
ALTER TABLE helpdesk."TicketRequesterViewCondition" RENAME CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I" TO "FK_helpdesk.TicketRequesterViewCondition_interoperability.Users";
ALTER TABLE helpdesk."TicketRequesterViewCondition" DROP CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.ViewCondition";
ALTER TABLE helpdesk."TicketRequesterViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.ViewCondition" FOREIGN KEY ("ViewConditions.Id") REFERENCES helpdesk."ViewConditions"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketVisibilitySettings" RENAME CONSTRAINT "FK_interoperability.TicketVisibilitySettings_helpdesk.Users_Use" TO "FK_helpdesk.TicketVisibilitySettings_interoperability.Users_Use";
ALTER TABLE helpdesk."TicketWatchers" DROP CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Tickets_Ticket_Id";
ALTER TABLE helpdesk."TicketWatchers" ADD CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES helpdesk."Tickets"("Id") ON DELETE CASCADE;
ALTER TABLE helpdesk."TicketWatchers" RENAME CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id" TO "FK_helpdesk.TicketWatchers_interoperability.Users_User_Id";
ALTER TABLE helpdesk."Tickets" RENAME CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id" TO "FK_helpdesk.Tickets_interoperability.Users_Assignee_Id";
ALTER TABLE helpdesk."Tickets" RENAME CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id" TO "FK_helpdesk.Tickets_interoperability.Users_CreatorUser_Id";
ALTER TABLE helpdesk."Tickets" RENAME CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id" TO "FK_helpdesk.Tickets_interoperability.Devices_RelatedDevice_Id";
ALTER TABLE helpdesk."Tickets" RENAME CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Users_Requester_Id" TO "FK_helpdesk.Tickets_interoperability.Users_Requester_Id";
ALTER TABLE helpdesk."UserCustomFilterings" RENAME CONSTRAINT "FK_helpdesk.UserCustomFilterings_interoperability.Users_User_Id" TO "FK_helpdesk.UserCustomFilterings_interoperability.Users_Id";
ALTER TABLE helpdesk."ViewConditions" RENAME CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Views_View_Id" TO "FK_helpdesk.ViewConditions_helpdesk.Views_View_Conditions_Id";
ALTER INDEX helpdesk."ActionRuns_IX_AutomationRun_Id" RENAME TO "IX_renamed_0";
ALTER INDEX helpdesk."ActionRuns_IX_TicketEvent_Id" RENAME TO "IX_renamed_1";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id15" RENAME TO "IX_renamed_2";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id9" RENAME TO "IX_renamed_3";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id10" RENAME TO "IX_renamed_4";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id11" RENAME TO "IX_renamed_5";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id12" RENAME TO "IX_renamed_6";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id" RENAME TO "IX_renamed_7";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id1" RENAME TO "IX_renamed_8";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id2" RENAME TO "IX_renamed_9";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id3" RENAME TO "IX_renamed_10";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id4" RENAME TO "IX_renamed_11";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id5" RENAME TO "IX_renamed_12";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id6" RENAME TO "IX_renamed_13";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id7" RENAME TO "IX_renamed_14";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id8" RENAME TO "IX_renamed_15";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id13" RENAME TO "IX_renamed_16";
ALTER INDEX helpdesk."AutomationConditions_IX_Argument_Id14" RENAME TO "IX_renamed_17";
ALTER INDEX helpdesk."CategoryCategoryTicketAssignmentConditions_ITACID" RENAME TO "IX_renamed_18";
ALTER INDEX helpdesk."CategoryCategoryTicketAssignmentConditions_ICID" RENAME TO "IX_renamed_19";
ALTER INDEX helpdesk."DepartmentDepartmentTicketAssignmentConditions_IDTACID" RENAME TO "IX_renamed_20";
ALTER INDEX helpdesk."DepartmentDepartmentTicketAssignmentConditions_IDID" RENAME TO "IX_renamed_21";
ALTER INDEX helpdesk."Files_IX_Article_Id" RENAME TO "IX_renamed_22";
ALTER INDEX helpdesk."Filters_IX_Category_Id_Article" RENAME TO "IX_renamed_23";
ALTER INDEX helpdesk."Filters_IX_Category_Id" RENAME TO "IX_renamed_24";
ALTER INDEX helpdesk."Filters_IX_User_Id" RENAME TO "IX_renamed_25";
ALTER INDEX helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups_IRUGTACI" RENAME TO "IX_renamed_26";
ALTER INDEX helpdesk."RequesterUserGroupsTicketAssignmentConditionUserGroups_IUGID" RENAME TO "IX_renamed_27";
ALTER INDEX helpdesk."CommentArticleLinks_IX_CommentId" RENAME TO "IX_renamed_28";
ALTER INDEX helpdesk."TicketEvents_IX_UserId" RENAME TO "IX_renamed_29";
ALTER INDEX helpdesk."TicketMetricEventOrigins_IX_UserGroupRemoved_Id" RENAME TO "IX_renamed_30";
ALTER INDEX helpdesk."TicketMetricEventOrigins_IX_UserGroupAdded_Id" RENAME TO "IX_renamed_31";
ALTER INDEX helpdesk."IX_renamed_0" RENAME TO "AutomationActionRuns_IX_AutomationRun_Id";
ALTER INDEX helpdesk."IX_renamed_1" RENAME TO "AutomationActionRuns_IX_TicketEvent_Id";
ALTER INDEX helpdesk."IX_renamed_2" RENAME TO "AutomationConditions_IX_Argument_Id";
ALTER INDEX helpdesk."IX_renamed_3" RENAME TO "AutomationConditions_IX_Argument_Id1";
ALTER INDEX helpdesk."IX_renamed_4" RENAME TO "AutomationConditions_IX_Argument_Id2";
ALTER INDEX helpdesk."IX_renamed_5" RENAME TO "AutomationConditions_IX_Argument_Id3";
ALTER INDEX helpdesk."IX_renamed_6" RENAME TO "AutomationConditions_IX_Argument_Id4";
ALTER INDEX helpdesk."IX_renamed_7" RENAME TO "AutomationConditions_IX_Argument_Id5";
ALTER INDEX helpdesk."IX_renamed_8" RENAME TO "AutomationConditions_IX_Argument_Id6";
ALTER INDEX helpdesk."IX_renamed_9" RENAME TO "AutomationConditions_IX_Argument_Id7";
ALTER INDEX helpdesk."IX_renamed_10" RENAME TO "AutomationConditions_IX_Argument_Id8";
ALTER INDEX helpdesk."IX_renamed_11" RENAME TO "AutomationConditions_IX_Argument_Id9";
ALTER INDEX helpdesk."IX_renamed_12" RENAME TO "AutomationConditions_IX_Argument_Id10";
ALTER INDEX helpdesk."IX_renamed_13" RENAME TO "AutomationConditions_IX_Argument_Id11";
ALTER INDEX helpdesk."IX_renamed_14" RENAME TO "AutomationConditions_IX_Argument_Id12";
ALTER INDEX helpdesk."IX_renamed_15" RENAME TO "AutomationConditions_IX_Argument_Id13";
ALTER INDEX helpdesk."IX_renamed_16" RENAME TO "AutomationConditions_IX_Argument_Id14";
ALTER INDEX helpdesk."IX_renamed_17" RENAME TO "AutomationConditions_IX_Argument_Id15";
ALTER INDEX helpdesk."IX_renamed_18" RENAME TO "CategoryCategoryTicketAssignmentConditions_IX_CategoryTicketAss";
ALTER INDEX helpdesk."IX_renamed_19" RENAME TO "CategoryCategoryTicketAssignmentConditions_IX_Category_Id";
ALTER INDEX helpdesk."IX_renamed_20" RENAME TO "DepartmentDepartmentTicketAssignmentConditions_IX_DepartmentTic";
ALTER INDEX helpdesk."IX_renamed_21" RENAME TO "DepartmentDepartmentTicketAssignmentConditions_IX_Department_Id";
ALTER INDEX helpdesk."IX_renamed_22" RENAME TO "Files_IX_Article_Image_Id";
ALTER INDEX helpdesk."IX_renamed_23" RENAME TO "Filters_IX_Category_Id";
ALTER INDEX helpdesk."IX_renamed_24" RENAME TO "Filters_IX_Category_Id1";
ALTER INDEX helpdesk."IX_renamed_25" RENAME TO "Filters_IX_Initiator_Id";
ALTER INDEX helpdesk."IX_renamed_26" RENAME TO "RequesterUserGroupsTicketAssignmentConditionUserGroups_IX_Reque";
ALTER INDEX helpdesk."IX_renamed_27" RENAME TO "RequesterUserGroupsTicketAssignmentConditionUserGroups_IX_UserG";
ALTER INDEX helpdesk."IX_renamed_28" RENAME TO "TicketCommentAddedEventArticles_IX_TicketCommentAddedEvent_Id";
ALTER INDEX helpdesk."IX_renamed_29" RENAME TO "TicketEvents_IX_User_Id";
ALTER INDEX helpdesk."IX_renamed_30" RENAME TO "TicketMetricEventOrigins_IX_FromUserGroup_Id";
ALTER INDEX helpdesk."IX_renamed_31" RENAME TO "TicketMetricEventOrigins_IX_ToUserGroup_Id";
CREATE INDEX "Files_IX_Id" ON helpdesk."Files" USING btree ("Id");
CREATE INDEX "TicketCommentAddedEventArticles_IX_Article_Id" ON helpdesk."TicketCommentAddedEventArticles" USING btree ("Article_Id");
-- 202612201200000_ApprovalPathPositionId
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" DROP CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions";
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD "Id" serial NOT NULL;
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions" PRIMARY KEY ("Id");
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "TicketApprovalPathPositions_IX_TicketId_Order" UNIQUE ("TicketId", "Order") DEFERRABLE INITIALLY DEFERRED;
INSERT INTO "helpdesk"."__MigrationHistory" ("MigrationId", "ContextKey", "Model", "ProductVersion") VALUES
('201602171331045_ChatRoomEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201603171106339_CategoryLabels', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604050851134_ExtendedTicketEventCategoryChanged', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604070935126_FileStreamingOnPrivateChat', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604130750222_LastConversations', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604181157031_RefactoringThumbnails', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604200742002_AddingAttachmentToArticle', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604261106067_AddTicketEventTypeIndex', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604290824388_UpdateAutomationRunForeignKeys', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201604290826214_AddSucceededAndFailedActionEventFields', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605050820009_AddWatchers', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605051230195_AddTicketSourceCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605051541562_FixWatchersMapping', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605061111105_AddEventGroup', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605100605000_AddFieldsToLastConversationsAndPrivateMessages', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201605301053594_AddIsImportedFromActiveDirectoryToUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201606060842101_AddCustomFilteringTables', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201606071430589_ClearUserCustomFilterings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201606091121221_RemoveFilterGroupShowColumn', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201606150819135_FixAutomationConditionsAndActions', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201606270940084_RemovedStateFromFileTransferMessages', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201608041106058_AddAbsences', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201608231041520_SoftDeleteMultipleMigration', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201608251128458_TicketAutomationRunEventFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201608251218321_Reports', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201608311202047_RefactorAbsences', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609051013498_AddedAutomatonAssigneeCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609051153043_RefactorAbsences2', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609060744580_RemoveMinutesFromLastUpdatedCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609131254218_NpgSqlDefaultDateTimeFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609260649440_SanitizeFileNames', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609281155072_AddLocalSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609281217553_AddHelpdeskInstallationDateToSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201609301218363_AddExceptionToBusEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201610181342173_RemoveInvalidCategoriesPriorities', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201611240936350_ExtendAutomationConditions', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201611240938352_DeletedAutomationsWithoutActions', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201612121039073_AddTicketSourceConditionOnUpdate', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201612121436085_ExtendLastUpdateConditioOfTicketStatusCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201612121727263_RemoveDuplicatedAbsentUserTicketsViews', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201701241246021_UserCustomSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201701261536296_AddOriginalCoverToArticle', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201701261543258_FixCascadeDeleteInArticleCovers', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702010811277_ArticleCustomFiltering', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702011212092_UpdateEmailStamps', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702011307362_AddSourceToTicket', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702061459210_AddUpdaterTicketRoleCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702070857551_TicketAssignmentCustomFilters', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702071008467_ArticleCustomSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702131225143_TicketAssignmentCustomFilteringFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702160857458_TicketEventInitiatorCustomFilteringFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702171012161_NotificationsMigrationAll', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702171543352_AddIsInternalFieldToTicketCommentNotification', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702210706280_AutomationCustomFiltering', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702210945100_AddFieldsToTicketAssignmentCustomFiltering', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702231118140_AddTicketLinks', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702231718329_UpdateNotificationsAndFilters', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201702241732168_FixUserCustomFilteringRelationToUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201703061342303_FixTicketFollowUp', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201703151837556_AddUserGroups', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201703271217492_AddServiceLevelAgreement', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704121235549_TicketAssignmentCustomFilteringWithCategory', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704130725241_TicketAssignmentCustomFilteringWithCategoryAddDefaultValues', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704131139368_AddMetricResolveTypeOnNotification', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704180722170_ExtendTicketMetricEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704180820038_FixWithCategoryAssigneeFilter', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704191827323_ExtendTicketMetricEvents_OverRunDate', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704250843368_CustomFiltersReimplementation', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201704260645380_AddUserFilterSetingsColumn', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201705020635044_AddTicketDeletedOnSLANotification', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201705180636569_AddIgnoreNotificationSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201706220644032_ChangedArgumentInAssigneViewFromSingleUserToCollection', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201706261058300_AddTicketAssignmentsViewConfiguration', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707050809588_AddTicketMetricEventOrigin', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707061233226_RenameColumnsInTicketMetricEventOrigin', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707071200166_FixTyposInTicketMetricEventOrigin', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707100940126_AddTicketCategoryChangedEventOriginConfiguration', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707101042164_RefactorOfTicketMetricEventOrigin', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707101114396_AddDefaultEventOriginForExistingTicketMetricEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201707241031168_AddWeekDayWorkAndFreeWorkDayInUtc', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201708100801519_RenameTypoInMetricTable', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201708240839262_ChangeUserGroupIdToCodeGeneration', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201708241353248_MoveMetricNameAndDescriptionToSLATable', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201708301251115_RemoveOldAbsencesView', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201708311401179_RemoveOldAssigneToMeViews', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201709281117312_RemoveOldTicketDateFilters', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201710241143057_FixMissingMetricOverRunEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201710271329334_AddTicketDeletedOrigin', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711091402558_CustomViewsWithMultipleArguments', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711091404381_AddRelationDateViews', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711091405438_AddAutomationUserGroupConditions', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711091407204_RefactorOfCustomViewsRelativeDates', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711141109133_AddUserGroupsViewConditions', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711141415399_AddUserAllGroupsView', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201711151034503_AddFlagToCommentIfItIsMadeByAdminOrAgent', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201801040822577_AddGlobalViews', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201801040930150_MakeUserCustomFilteringOptional', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201801041102474_GlobalViewCascadeDelete', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201801290842331_RemoveSoftDeleteFromFile', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201802061506338_AddSlaEmailStamps', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201805251521192_TicketEventsAddedWatcherFields', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201806181159263_CustomFieldFormTable', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201806291121450_CustomFieldColumnInTicket', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201807160859492_AddedCreatorAndLastUpdateFieldsInCustomFields', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201808070617401_AssignGlobalViewsToAgents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201904041209526_AddedChatPermissionToUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201904110820164_FieldMergeReasonDescriptionAdded', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201904230851098_SqlToRemoveAssigneFilterIfUserIsNoAssignee', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201905101229359_SqlToRemoveAssigneeFilterWhenUserHasOnlyDeletedTickets', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201905131047048_AddMergedFieldToUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201907230935592_AddCategoryFolderTable', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201907230939378_MigrateLabelsToCategoryFoldersAndSetOrder', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('201911071202536_DeleteCachedSlaInClosedTicketsAssigneesAndSlaCourseAssigneesReports', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202001141413395_AddBgAndLtCollation', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202001221112498_CreateIndexesAndFunctionsForTicketArticlesAndChatSearch', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202001221114185_AddTicketAndTicketEventsCreationDateIndex', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202001221115148_AddTicketEventDiscriminatorIndex', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202003121229375_AddedNewTicketAssignment', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202003180806330_RemoveDepartmentAndCategoryFiltersInTicketAssignment', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202003250812519_AddedTicketVisibilitySettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202006300614036_TicketEmailNotificationChanges', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202006300615238_AddIndexesForSearchExtension', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202007200346111_UsersDataMappedToInteroperabilitySchema', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202012041236022_FixAdditionalFormulaTicketAssigmentCategoryRemoved', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202012080936200_AddedVNCEnabledOnUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202101201001353_AddedHasAccessToSmartTimeToUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202101221103290_RemovePersonalDataFromBusEvents', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202102050607041_RemoveUserStatusUpdatedDomainEventsFromEventBus', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202111221620115_AnonymousTickets', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202111291034184_RowVersionOnLocalSettings', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202202261005001_StandardizedEventBus', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202205180925011_BusEvents_CascadeOnDelete', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202206011037055_ApprovalPath', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202206031008014_ApprovalTemplates2', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202303151121188_TicketMainOverRunEvent', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202307211638441_AddTicketPublicComment', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202308012002512_ExtendHdUser', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202309041232226_RestrictedCategoryVisibilityForGroup', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202310170851359_UserRemoteAccessDeviceId', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202404051059119_AttachmentsInChatMessages', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202404171206054_ConnectPro', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202405201932363_CreationDateIndexOnChatMessages', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202406251544272_ExtendComplaintRoom', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202407181540418_ThumbnailPhotoHash', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202411121659474_AdditionalEmailAddresses', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202411291145276_SetCascadeToTicketEventForeignKeys', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202412171701241_DROP_To_Id_Not_Null_When_Outgoing', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202504080913073_CustomField', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202504101158470_FileUploadDate', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202505081346457_TicketRelatedDeviceDepartmentViewCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202510031001257_FixedAssets', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202511181629449_UserRoleNv', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202602171320359_AddNewNotifications', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202605201610248_OrderInViewCondition', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202606241616286_SearchPhrasesFields', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202607171540468_ForceToRescheduleSlaJob', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202609031448417_FullTextSearchFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
('202612201200000_ApprovalPathPositionId', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4');
