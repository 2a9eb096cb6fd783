-- The Helpdesk schema of the current model, for a database with no Helpdesk migration applied;
-- MigrationService runs it in one transaction and it records every migration it stands for.
CREATE EXTENSION IF NOT EXISTS "uuid-ossp";
CREATE EXTENSION IF NOT EXISTS pg_trgm;
CREATE SCHEMA IF NOT EXISTS "helpdesk";
CREATE TABLE "helpdesk"."Absences" ("Id" uuid NOT NULL, "AccessToAbsentUserTickets" bool NOT NULL, "Color" text, "EndDate" timestamp NOT NULL, "StartDate" timestamp NOT NULL, "AbsentUser_Id" int4 NOT NULL, "ReplacementUser_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Absences" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAssignmentConditions" ("Id" uuid NOT NULL, "AssignmentDepartmentCondition" int4, "Discriminator" varchar(128) NOT NULL, "TicketAssignment_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignmentConditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAssignments" ("Id" uuid NOT NULL, "IsActive" bool NOT NULL, "Deleted" bool NOT NULL, "CreationDate" timestamp NOT NULL, "QuantifierTicketAssignment" int4 NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignments" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Categories" ("Id" uuid NOT NULL, "Default" bool NOT NULL, "Deleted" bool NOT NULL, "AvailableForAnonymousTicket" bool NOT NULL, "Name" text, "Description" text, "Order" int4 NOT NULL, "RestrictedVisibilityForTickets" bool NOT NULL, "RestrictedVisibilityForArticles" bool NOT NULL, "ApprovalTemplateId" uuid, "CategoryFolder_Id" uuid, "CustomFieldForm_Id" uuid, "Label_Id" uuid, CONSTRAINT "PK_helpdesk.Categories" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ApprovalTemplates" ("Id" uuid NOT NULL, "Name" text NOT NULL, "ApprovalPathType" int2 NOT NULL, "LastUpdate" timestamp NOT NULL, "Creator_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.ApprovalTemplates" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ApprovalTemplatePositions" ("ApprovalTemplateId" uuid NOT NULL, "Order" int4 NOT NULL, "Hint" text, "EmptyUserType" int2, "User_Id" int4, CONSTRAINT "PK_helpdesk.ApprovalTemplatePositions" PRIMARY KEY ("ApprovalTemplateId", "Order"));
CREATE TABLE "helpdesk"."CategoryFolders" ("Id" uuid NOT NULL, "Deleted" bool NOT NULL, "Name" text NOT NULL, "Order" int4 NOT NULL, "Parent_Id" uuid, CONSTRAINT "PK_helpdesk.CategoryFolders" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CustomFieldForms" ("Id" uuid NOT NULL, "Name" varchar(100) NOT NULL, "DescriptionHidden" bool NOT NULL, "ShowRelatedAssets" bool NOT NULL, "RelatedAssetsOnNewTicketForm" int4 NOT NULL, "CustomFields" text NOT NULL, "IsDeleted" bool NOT NULL, "LastUpdate" timestamp NOT NULL, "Creator_Id" int4, CONSTRAINT "PK_helpdesk.CustomFieldForms" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CustomFieldFormItems" ("Id" uuid NOT NULL, "CustomFieldFormId" uuid NOT NULL, "Order" int4 NOT NULL, "IsRequired" bool NOT NULL, "Type" int4 NOT NULL, "CustomFieldId" uuid, "InformationLabel" text, "InformationContent" text, CONSTRAINT "PK_helpdesk.CustomFieldFormItems" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CustomFields" ("Id" uuid NOT NULL, "Name" text NOT NULL, "Placeholder" text, "Visibility" int4 NOT NULL, "Type" int4 NOT NULL, "DecimalPrecision" int4, "DefaultValue" text, "SelectionItems" text, "IsDeleted" bool NOT NULL, "CreationDate" timestamp NOT NULL, "LastUpdateDate" timestamp NOT NULL, "LegacyName" text, "Discriminator" varchar(128) NOT NULL, "CreatorUser_Id" int4, "LastUpdateUser_Id" int4, CONSTRAINT "PK_helpdesk.CustomFields" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Labels" ("Id" uuid NOT NULL, "Deleted" bool NOT NULL, "Name" text, CONSTRAINT "PK_helpdesk.Labels" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketVisibilitySettings" ("Id" uuid NOT NULL, "Mode" int4 NOT NULL, "Quantifier" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "User_Id" int4, CONSTRAINT "PK_helpdesk.TicketVisibilitySettings" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketVisibilityConditions" ("Id" uuid NOT NULL, "Operator" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "TicketVisibilitySettings_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketVisibilityConditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."UserDetails" ("Id" uuid NOT NULL, "CustomSettings" text, "FilterSettings" text, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserDetails" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Articles" ("Id" uuid NOT NULL, "Content" text, "CustomSettings" text, "Deleted" bool NOT NULL, "DisplayId" serial NOT NULL, "CreationDate" timestamp NOT NULL, "LastUpdateDate" timestamp NOT NULL, "Status" int4 NOT NULL, "Title" text, "ViewCount" int4 NOT NULL, "Category_Id" uuid NOT NULL, "Cover_Id" uuid, "LastUpdateUser_Id" int4 NOT NULL, "OriginalCover_Id" uuid, CONSTRAINT "PK_helpdesk.Articles" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Files" ("Id" uuid NOT NULL, "ContentLength" int8 NOT NULL, "ContentType" text, "TargetFileId" uuid, "Name" text, "Order" int2 NOT NULL, "UploadDate" timestamp NOT NULL, "Discriminator" varchar(128) NOT NULL, "PrivateMessage_Id" uuid, "RoomMessage_Id" uuid, "Ticket_Id" uuid, "TicketCommentAddedEvent_Id" uuid, "Article_Attachment_Id" uuid, "Article_Image_Id" uuid, CONSTRAINT "PK_helpdesk.Files" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."FileDatas" ("Id" uuid NOT NULL, "Data" bytea, CONSTRAINT "PK_helpdesk.FileDatas" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."PrivateMessages" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Receiver_Id" int4 NOT NULL, "Sender_Id" int4 NOT NULL, "Content" text, "IsRead" bool, "HasAttachments" bool, "FileName" text, "FileSize" int8, "FileStreamId" uuid, "Discriminator" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.PrivateMessages" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."RoomEvents" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Room_Id" uuid NOT NULL, "Content" text, "HasAttachments" bool, "Title" text, "Discriminator" varchar(128) NOT NULL, "ResolvedBy_Id" uuid, "Sender_Id" int4, "Ticket_Id" uuid, "NewManager_Id" int4, "UserAdded_Id" int4, "UserLeft_Id" int4, CONSTRAINT "PK_helpdesk.RoomEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Rooms" ("Id" uuid NOT NULL, "Deleted" bool NOT NULL, "Title" text, "RoomStatus" int4, "LastEventDate" timestamp, "Discriminator" varchar(128) NOT NULL, "Manager_Id" int4 NOT NULL, "Complainant_Id" int4, "CurrentIssue_Id" uuid, CONSTRAINT "PK_helpdesk.Rooms" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Tickets" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "CustomFields" text, "Deleted" bool NOT NULL, "Description" text, "DescriptionSearchPhrases" text, "DisplayId" serial NOT NULL, "FinishDate" timestamp, "LastReadByAssignee" timestamp, "LastReadByRequester" timestamp, "LastUpdateDate" timestamp NOT NULL, "LastUpdateDateForEndUser" timestamp NOT NULL, "Source" int4 NOT NULL, "StartDate" timestamp, "Status" int4 NOT NULL, "Subject" text, "WorkingTime" int4 NOT NULL, "ApprovalPathType" int2, "ApprovalDecisionResult" int2, "Assignee_Id" int4, "Category_Id" uuid NOT NULL, "CreatorUser_Id" int4, "Priority_Id" uuid NOT NULL, "RelatedDevice_Id" int4, "Requester_Id" int4, CONSTRAINT "PK_helpdesk.Tickets" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketApprovalPathPositions" ("TicketId" uuid NOT NULL, "Order" int4 NOT NULL, "MessageHasBeenSent" bool NOT NULL, "Result" int2 NOT NULL, "Hint" text, "EmptyUserType" int2, "User_Id" int4, CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions" PRIMARY KEY ("TicketId", "Order"));
CREATE TABLE "helpdesk"."TicketEvents" ("Id" uuid NOT NULL, "AffectsLastUpdateDateForEndUser" bool NOT NULL, "CreationDate" timestamp NOT NULL, "Type" int4 NOT NULL, "_originType" int4 NOT NULL, "TicketStatusChangedEvent_NewStatus" int4, "TicketStatusChangedEvent_OldStatus" int4, "TicketSubjectChangedEvent_NewSubject" text, "TicketSubjectChangedEvent_OldSubject" text, "TicketWorkingTimeChangedEvent_NewWorkingTime" int4, "TicketWorkingTimeChangedEvent_OldWorkingTime" int4, "TicketCreatedEvent_Subject" text, "TicketCommentAddedEvent_ByAdminOrAgent" bool, "TicketCommentAddedEvent_Content" text, "TicketCommentAddedEvent_ContentSearchPhrases" text, "TicketCommentAddedEvent_IsInternal" bool, "ChangedApprovalTypeEvent_NewApprovalPathType" int2, "ChangedApprovalTypeEvent_OldApprovalPathType" int2, "ApproverDecisionTakenEvent_Accepted" bool, "TicketMergedWithAnotherEvent_AnotherTicketDisplayId" int4, "TicketMergedWithAnotherEvent_AnotherTicketId" uuid, "TicketMergedWithAnotherEvent_AnotherTicketSubject" text, "TicketMergedWithAnotherEvent_MergeReasonDescription" text, "TicketMergedWithAnotherEvent_RelatedStatusChangeEventId" uuid, "TicketMergedWithThisEvent_MergedTicketDisplayId" int4, "TicketMergedWithThisEvent_MergedTicketId" uuid, "TicketMergedWithThisEvent_MergedTicketSubject" text, "TicketMergedWithThisEvent_MergeReasonDescription" text, "TicketAutomationRunEvent_SucceededActionEventIdsSerialized" text, "TicketAutomationRunEvent_FailedActionEventIdsSerialized" text, "TicketLinkChangedEvent_LinkType" int4, "NewDescription" text, "OldDescription" text, "NewTicketCustomFieldValue" text, "OldTicketCustomFieldValue" text, "_automationRunId" uuid, "FixedAssetId" int4, "TicketCreatedAsFollowupEvent_PreviousTicketId" uuid, "TicketCreatedAsFollowupEvent_PreviousTicketSubject" text, "TicketCreatedAsFollowupEvent_PreviousTicketDisplayId" int4, "Discriminator" varchar(128) NOT NULL, "Action_Id" uuid, "Approver_Id" int4, "AutomationRun_Id" uuid, "CustomField_Id" uuid, "NewAssignee_Id" int4, "NewCategory_Id" uuid, "NewPriority_Id" uuid, "NewRelatedDevice_Id" int4, "NewRequester_Id" int4, "OldApprover_Id" int4, "OldAssignee_Id" int4, "OldCategory_Id" uuid, "OldPriority_Id" uuid, "OldRelatedDevice_Id" int4, "OldRequester_Id" int4, "Ticket_Id" uuid NOT NULL, "TicketAssignment_Id" uuid, "TicketLink_Id" uuid, "User_Id" int4, "Watcher_Id" int4, CONSTRAINT "PK_helpdesk.TicketEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."AutomationActions" ("Id" uuid NOT NULL, "Deleted" bool NOT NULL, "Subject" text, "ExtendSubject" text, "Content" text, "Subject1" text, "ToAssignee" bool, "ToRequester" bool, "AddressesInDB" text, "UserIdsInDB" text, "TicketStatus" int4, "Automation_Id" uuid NOT NULL, "Category_Id" uuid, "Priority_Id" uuid, "RelatedDevice_Id" int4, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.AutomationActions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Automations" ("Id" uuid NOT NULL, "AutomationTrigger" int4 NOT NULL, "CreationDate" timestamp NOT NULL, "Deleted" bool NOT NULL, "Description" text, "IsActive" bool NOT NULL, "Quantifier" int4 NOT NULL, "Subject" text, CONSTRAINT "PK_helpdesk.Automations" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."AutomationConditions" ("Id" uuid NOT NULL, "ApprovalPathChangedCondition_Operator" int4, "ApprovalPathCondition_Operator" int4, "AssigneeChangedCondition_Operator" int4, "AssigneeCondition_Operator" int4, "AssigneeGroupChangedCondition_Operator" int4, "AssigneeGroupCondition_Operator" int4, "CategoryChangedCondition_Operator" int4, "CategoryCondition_Operator" int4, "DescriptionCondition_DescriptionsInDB" text, "DescriptionCondition_Operator" int4, "InternalCommentAddedCondition_Argument" int4, "InternalCommentAddedCondition_Operator" int4, "LastUpdatedCondition_Argument" int4, "LastUpdatedCondition_Operator" int4, "PriorityChangedCondition_Operator" int4, "PriorityCondition_Operator" int4, "PublicCommentAddedCondition_Argument" int4, "PublicCommentAddedCondition_Operator" int4, "RelatedDeviceChangedCondition_Operator" int4, "RelatedDeviceCondition_Operator" int4, "RelatedDeviceDepartmentCondition_Operator" int4, "RequesterChangedCondition_Operator" int4, "RequesterCondition_Operator" int4, "RequesterGroupChangedCondition_Operator" int4, "RequesterGroupCondition_Operator" int4, "StatusChangedCondition_Argument" int4, "StatusChangedCondition_Operator" int4, "StatusCondition_Argument" int4, "StatusCondition_Operator" int4, "SubjectChangedCondition_SubjectsInDB" text, "SubjectChangedCondition_Operator" int4, "SubjectCondition_SubjectsInDB" text, "SubjectCondition_Operator" int4, "TicketSourceChangedCondition_Operator" int4, "TicketSourceChangedCondition_Argument" text, "TicketSourceCondition_Operator" int4, "TicketSourceCondition_Argument" text, "UserRoleOnUpdateCondition_Argument" int4, "UserRoleOnUpdateCondition_Operator" int4, "UserTicketRoleCondition_Argument" int4, "UserTicketRoleCondition_Operator" int4, "AApprovalPathConditionBase_Argument_Id" int4, "AssigneeChangedCondition_Argument_Id" int4, "AssigneeCondition_Argument_Id" int4, "AssigneeGroupChangedCondition_Argument_Id" int4, "AssigneeGroupCondition_Argument_Id" int4, "CategoryChangedCondition_Argument_Id" uuid, "CategoryCondition_Argument_Id" uuid, "PriorityChangedCondition_Argument_Id" uuid, "PriorityCondition_Argument_Id" uuid, "RelatedDeviceChangedCondition_Argument_Id" int4, "RelatedDeviceCondition_Argument_Id" int4, "RelatedDeviceDepartmentCondition_Argument_Id" int4, "RequesterChangedCondition_Argument_Id" int4, "RequesterCondition_Argument_Id" int4, "RequesterGroupChangedCondition_Argument_Id" int4, "RequesterGroupCondition_Argument_Id" int4, "Automation_Conditions_Id" uuid NOT NULL, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.AutomationConditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Priorities" ("Id" uuid NOT NULL, "Default" bool NOT NULL, "Deleted" bool NOT NULL, "Name" text, "Order" int4 NOT NULL, CONSTRAINT "PK_helpdesk.Priorities" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."AutomationRuns" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Automation_Id" uuid, CONSTRAINT "PK_helpdesk.AutomationRuns" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."AutomationActionRuns" ("Id" uuid NOT NULL, "ActionType" int4 NOT NULL, "Succeeded" bool NOT NULL, "AutomationAction_Id" uuid, "TicketEvent_Id" uuid, "AutomationRun_Id" uuid, CONSTRAINT "PK_helpdesk.AutomationActionRuns" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketLinks" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "Deleted" bool NOT NULL, "Note" text, "Type" int4 NOT NULL, "Source_Id" uuid NOT NULL, "Target_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketLinks" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAutomationActionErrors" ("Id" uuid NOT NULL, "UserId" int4, "UserId1" int4, "Discriminator" varchar(128) NOT NULL, "TicketAutomationActionFailed_Id" uuid, CONSTRAINT "PK_helpdesk.TicketAutomationActionErrors" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketMailReceivingAddresses" ("TicketId" uuid NOT NULL, "Order" int4 NOT NULL, "Email" text, "Type" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketMailReceivingAddresses" PRIMARY KEY ("TicketId", "Order"));
CREATE TABLE "helpdesk"."TicketMetricEvents" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "IsRunning" bool NOT NULL, "OverRunDate" timestamp, "TransgressionTime" interval NOT NULL, "Type" int4 NOT NULL, "IsTicketMainOverRunEvent" bool NOT NULL, "EventOrigin_Id" uuid, "Metric_Id" uuid, "Ticket_Id" uuid, CONSTRAINT "PK_helpdesk.TicketMetricEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketMetricEventOrigins" ("Id" uuid NOT NULL, "EventOriginType" int4 NOT NULL, "Discriminator" varchar(128) NOT NULL, "FreeWorkDayFinished_Id" uuid, "FreeWorkDayStarted_Id" uuid, "TicketAssigneeChangedEvent_Id" uuid, "TicketCategoryChangedEvent_Id" uuid, "TicketCommentAddedEvent_Id" uuid, "TicketCreatedEvent_Id" uuid, "TicketDeletedEvent_Id" uuid, "TicketPriorityChangedEvent_Id" uuid, "TicketRequesterChangedEvent_Id" uuid, "TicketStatusChangedEvent_Id" uuid, "ToUserGroup_Id" int4, "UserAdded_Id" int4, "FromUserGroup_Id" int4, "UserRemoved_Id" int4, "WeekDayWorkHoursFinished_Id" uuid, "WeekDayWorkHoursStarted_Id" uuid, CONSTRAINT "PK_helpdesk.TicketMetricEventOrigins" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."FreeWorkDays" ("Id" uuid NOT NULL, "EndDate" timestamp NOT NULL, "StartDate" timestamp NOT NULL, "Title" text, "ToLocalTimeOffset" interval NOT NULL, CONSTRAINT "PK_helpdesk.FreeWorkDays" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."WeekDayWorkHours" ("Id" uuid NOT NULL, "DayOfEnd" int4 NOT NULL, "DayOfStart" int4 NOT NULL, "End" interval NOT NULL, "Start" interval NOT NULL, "ToLocalTimeOffset" interval NOT NULL, "Week_Id" uuid, CONSTRAINT "PK_helpdesk.WeekDayWorkHours" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Metrics" ("Id" uuid NOT NULL, "ArchiveDate" timestamp, "CreationDate" timestamp NOT NULL, "Limit" int4 NOT NULL, "SubscriberEmail" text, "TimeResolveType" int4 NOT NULL, "UseFreeWorkDays" bool NOT NULL, "UseWorkingHours" bool NOT NULL, "ServiceLevelAgreement_Id" uuid, "WeekWorkingHours_Id" uuid, CONSTRAINT "PK_helpdesk.Metrics" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."MetricConditions" ("Id" uuid NOT NULL, "ConditionType" int4 NOT NULL, "AssigneeGroupMetricCondition_Operator" int4, "AssigneeMetricCondition_Operator" int4, "CategoryMetricCondition_Operator" int4, "PriorityMetricCondition_Operator" int4, "RequestorGroupMetricCondition_Operator" int4, "RequestorMetricCondition_Operator" int4, "SourceMetricCondition_Operator" int4, "SourceMetricCondition_Value" int4, "Metric_Id" uuid, "type" varchar(128) NOT NULL, CONSTRAINT "PK_helpdesk.MetricConditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ServiceLevelAgreements" ("Id" uuid NOT NULL, "Description" text, "Name" text, CONSTRAINT "PK_helpdesk.ServiceLevelAgreements" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Weeks" ("Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.Weeks" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."TicketAssets" ("TicketId" uuid NOT NULL, "FixedAssetId" int4 NOT NULL, "Order" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssets" PRIMARY KEY ("TicketId", "FixedAssetId"));
CREATE TABLE "helpdesk"."TicketCustomFields" ("Id" uuid NOT NULL, "Ticket_Id" uuid NOT NULL, "CustomField_Id" uuid NOT NULL, "TextValue" text, "NumberIntValue" int4, "NumberDecimalValue" numeric(18,2), "BoolValue" bool, "DateTimeValue" timestamp, CONSTRAINT "PK_helpdesk.TicketCustomFields" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Thumbnails" ("Id" uuid NOT NULL, "Data" bytea, "Height" int4 NOT NULL, "Width" int4 NOT NULL, "OriginalFile_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.Thumbnails" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."BusEvents" ("Id" serial NOT NULL, "CreationDate" timestamp NOT NULL, "DomainEventPayload" text, "DomainEventType" text, "Exception" text, "Handled" bool NOT NULL, "HandleTimestamp" timestamp NOT NULL, "SerializationDuration" interval NOT NULL, CONSTRAINT "PK_helpdesk.BusEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."CacheEntries" ("Id" varchar(128) NOT NULL, "Value" text, CONSTRAINT "PK_helpdesk.CacheEntries" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ConversationStatus" ("Id" uuid NOT NULL, "LastEventDate" timestamp NOT NULL, "Title" text, "Discriminator" varchar(128) NOT NULL, "User_Id" int4 NOT NULL, "Interlocutor_Id" int4, "Room_Id" uuid, CONSTRAINT "PK_helpdesk.ConversationStatus" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."EmailStamps" ("Id" uuid NOT NULL, "Direction" int4 NOT NULL, "CreationDate" timestamp NOT NULL, "MessageId" text, "AbsenceId" uuid, "Discriminator" varchar(128) NOT NULL, "From_Id" int4, "To_Id" int4, "Metric_Id" uuid, "Ticket_Id" uuid, "Ticket_Id1" uuid, "TicketEvent_Id" uuid, CONSTRAINT "PK_helpdesk.EmailStamps" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."FavoriteContacts" ("Id" uuid NOT NULL, "FavoriteUser_Id" int4 NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.FavoriteContacts" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Filters" ("Id" uuid NOT NULL, "Category_Id" uuid, "ArticleStatusFilter_ArticleStatus" int4, "AutomationActionFilter_ActionType" int4, "AutomationStatusFilter_IsActive" bool, "AutomationTriggerFilter_Trigger" int4, "NotificationDateFilter_DateFilterType" int4, "NotificationImportanceFilter_ImportanceType" int4, "NotificationSubjectFilter_NotificationSubjectType" int4, "Category_Id1" uuid, "TicketAssignmentCategoryFilter_WithCategory" bool, "Department_Id" int4, "TicketAssignmentDepartmentFilter_WithDepartment" bool, "TicketAssignmentEnabledUserFilter_UserEnabled" bool, "TicketAssignmentStatusFilter_IsActiveTicketAssignment" bool, "TicketEventDateFilter_DateFilterType" int4, "TicketEventTheEventFilter_EventType" int4, "TicketApprovalDecisionFilter_ApprovalResultType" int2, "Category_Id2" uuid, "TicketDateFilter_DateFilterType" int4, "TicketStatusFilter_TicketStatus" int4, "Discriminator" varchar(128) NOT NULL, "Initiator_Id" int4, "Assignee_Id" int4, "Priority_Id" uuid, CONSTRAINT "PK_helpdesk.Filters" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."GlobalUserViews" ("Id" uuid NOT NULL, "User_Id" int4 NOT NULL, "View_Id" uuid NOT NULL, "GlobalViewsAggregation_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.GlobalUserViews" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Views" ("Id" uuid NOT NULL, "Name" text, "Order" int4 NOT NULL, "Show" bool NOT NULL, "ViewType" int4 NOT NULL, "UserCustomFiltering_Id" int4, CONSTRAINT "PK_helpdesk.Views" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."ViewConditions" ("Id" uuid NOT NULL, "Order" int4 NOT NULL, "ApprovalPathViewCondition_Operator" int4, "TicketAssigneeGroupViewCondition_Operator" int4, "TicketAssigneeViewCondition_Operator" int4, "TicketCategoryViewCondition_Operator" int4, "TicketCreationDateViewCondition_Argument" timestamp, "TicketCreationDateViewCondition_Operator" int4, "TicketCreationWithinRangeViewCondition_Argument" int4, "TicketCreationWithinRangeViewCondition_Operator" int4, "TicketDisplayIdViewCondition_Argument" int4, "TicketDisplayIdViewCondition_Operator" int4, "TicketLastUpdateViewCondition_Argument" timestamp, "TicketLastUpdateViewCondition_Operator" int4, "TicketLastUpdateWithinRangeViewCondition_Argument" int4, "TicketLastUpdateWithinRangeViewCondition_Operator" int4, "TicketPriorityViewCondition_Operator" int4, "TicketRelatedDeviceDepartmentViewCondition_Operator" int4, "TicketRelatedDeviceViewCondition_Operator" int4, "TicketRequesterGroupViewCondition_Operator" int4, "TicketRequesterViewCondition_Operator" int4, "TicketStatusViewCondition_Operator" int4, "TicketStatusViewCondition_StatusAsString" text, "TicketSubjectViewCondition_CommaSeparatedStrings" text, "TicketSubjectViewCondition_Operator" int4, "Discriminator" varchar(128) NOT NULL, "View_Conditions_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.ViewConditions" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."UserCustomFilterings" ("Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.UserCustomFilterings" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."GlobalViewsAggregations" ("Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.GlobalViewsAggregations" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."HandlerEvents" ("Id" serial NOT NULL, "EventId" int4 NOT NULL, "Handled" bool NOT NULL, "HandlerType" text, "Group" int4 NOT NULL, "DomainEventPayload" text, "DomainEventType" text, "CreationDate" timestamp NOT NULL, "StartTimestamp" timestamp NOT NULL, "HandleTimestamp" timestamp NOT NULL, "DeserializationDuration" interval NOT NULL, "HandlingDuration" interval NOT NULL, "Exception" text, CONSTRAINT "PK_helpdesk.HandlerEvents" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."IgnoreNotificationSettings" ("Id" uuid NOT NULL, "TypeGroup" int4 NOT NULL, CONSTRAINT "PK_helpdesk.IgnoreNotificationSettings" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."LocalEmailMessages" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "OutgoingEmail" text, CONSTRAINT "PK_helpdesk.LocalEmailMessages" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."LocalSettings" ("Id" int4 NOT NULL, "IsReadOnly" bool NOT NULL, "Type" text, "Value" text, CONSTRAINT "PK_helpdesk.LocalSettings" PRIMARY KEY ("Id"));
-- AddHelpdeskInstallationDateToSettings' seed: the installation date (on a fresh database, now).
INSERT INTO "helpdesk"."LocalSettings" ("Id", "Type", "IsReadOnly", "Value") VALUES (0, 'System.DateTime', true, '"' || (NOW() AT TIME ZONE 'UTC') || '"');
CREATE TABLE "helpdesk"."Notifications" ("Id" uuid NOT NULL, "CreationDate" timestamp NOT NULL, "ImportanceType" int4 NOT NULL, "IsRead" bool NOT NULL, "RecipientId" int4 NOT NULL, "Subject" int4 NOT NULL, "Type" int4 NOT NULL, "AbsenceNotificationWithAbsenceDetails_End" timestamp, "AbsenceNotificationWithAbsenceDetails_Start" timestamp, "AbsenceStartedNotification_End" timestamp, "ErrorMessageFromEmailAddressMatchingMultipleUsers_DuplicatedEmaillAddress" text, "ErrorMessageFromUnknownEmailAddress_UnknownEmailAddress" text, "MetricOverRunNotification_MetricName" text, "MetricOverRunNotification_ResolveType" int4, "MetricOverRunNotification_TicketDeleted" bool, "MetricOverRunNotification_TicketDisplayId" int4, "MetricOverRunNotification_TicketSubject" text, "TicketNotification_TicketDeleted" bool, "TicketNotification_TicketDisplayId" int4, "TicketNotification_TicketSubject" text, "TicketCommentAddedNotification_CommentContent" text, "TicketCommentAddedNotification_IsInternal" bool, "TicketStatusChangedByAutomationNotification_NewStatus" int4, "TicketStatusChangedByAutomationNotification_OldStatus" int4, "TicketStatusChangedByUserNotification_NewStatus" int4, "TicketStatusChangedByUserNotification_OldStatus" int4, "Discriminator" varchar(128) NOT NULL, "AbsentUser_Id" int4, "OriginUser_Id" int4, "AutomationActionRun_Id" uuid, "DisabledOrNotActivatedUser_Id" int4, "AutomationRun_Id" uuid, "OriginUser_Id1" int4, "CommentAuthor_Id" int4, "Assignee_Id" int4, "Creator_Id" int4, "Requester_Id" int4, "NewAssignee_Id" int4, "OldAssignee_Id" int4, "TicketEvent_Id" uuid, "NewRequester_Id" int4, "OldRequester_Id" int4, "OriginUser_Id2" int4, "WatchedTicket_Id" uuid, CONSTRAINT "PK_helpdesk.Notifications" PRIMARY KEY ("Id"));
CREATE TABLE "helpdesk"."Reports" ("CheckSum" varchar(128) NOT NULL, "CreationDate" timestamp NOT NULL, "FinishDate" timestamp, "ReportStatus" int4 NOT NULL, "ReportType" int4 NOT NULL, "RequestJson" text, "ResultJson" text, CONSTRAINT "PK_helpdesk.Reports" PRIMARY KEY ("CheckSum"));
CREATE TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("DepartmentTicketAssignmentCondition_Id" uuid NOT NULL, "Department_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.DepartmentDepartmentTicketAssignmentConditions" PRIMARY KEY ("DepartmentTicketAssignmentCondition_Id", "Department_Id"));
CREATE TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("RequesterUserGroupsTicketAssignmentCondition_Id" uuid NOT NULL, "UserGroup_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGro" PRIMARY KEY ("RequesterUserGroupsTicketAssignmentCondition_Id", "UserGroup_Id"));
CREATE TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ("Categories.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.ArticleCategoriesVisibleForGroups" PRIMARY KEY ("Categories.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ("Categories.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketCategoriesVisibleForGroups" PRIMARY KEY ("Categories.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("CategoryTicketAssignmentCondition_Id" uuid NOT NULL, "Category_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.CategoryCategoryTicketAssignmentConditions" PRIMARY KEY ("CategoryTicketAssignmentCondition_Id", "Category_Id"));
CREATE TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ("TicketCategoryVisibilityCondition_Id" uuid NOT NULL, "Category_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketCategoryVisibilityConditionCategories" PRIMARY KEY ("TicketCategoryVisibilityCondition_Id", "Category_Id"));
CREATE TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("TicketRequesterGroupVisibilityCondition_Id" uuid NOT NULL, "UserGroup_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups" PRIMARY KEY ("TicketRequesterGroupVisibilityCondition_Id", "UserGroup_Id"));
CREATE TABLE "helpdesk"."MessageEventUsers" ("MessageEvent_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.MessageEventUsers" PRIMARY KEY ("MessageEvent_Id", "User_Id"));
CREATE TABLE "helpdesk"."AutomationActionArticles" ("AutomationAction_Id" uuid NOT NULL, "Article_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.AutomationActionArticles" PRIMARY KEY ("AutomationAction_Id", "Article_Id"));
CREATE TABLE "helpdesk"."AutomationActionFiles" ("AutomationAction_Id" uuid NOT NULL, "File_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.AutomationActionFiles" PRIMARY KEY ("AutomationAction_Id", "File_Id"));
CREATE TABLE "helpdesk"."AddTicketWatcherActionUsers" ("AddTicketWatcherAction_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.AddTicketWatcherActionUsers" PRIMARY KEY ("AddTicketWatcherAction_Id", "User_Id"));
CREATE TABLE "helpdesk"."TicketCommentAddedEventArticles" ("TicketCommentAddedEvent_Id" uuid NOT NULL, "Article_Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketCommentAddedEventArticles" PRIMARY KEY ("TicketCommentAddedEvent_Id", "Article_Id"));
CREATE TABLE "helpdesk"."AssigneeGroupsMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.AssigneeGroupsMetricCondition" PRIMARY KEY ("MetricConditions.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."AssigneeMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.AssigneeMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Users.Id"));
CREATE TABLE "helpdesk"."CategoriesMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "Categories.Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.CategoriesMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Categories.Id"));
CREATE TABLE "helpdesk"."PrioritiesMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "Priorities.Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.PrioritiesMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Priorities.Id"));
CREATE TABLE "helpdesk"."RequestorGroupsMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RequestorGroupsMetricCondition" PRIMARY KEY ("MetricConditions.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."RequestorMetricCondition" ("MetricConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RequestorMetricCondition" PRIMARY KEY ("MetricConditions.Id", "Users.Id"));
CREATE TABLE "helpdesk"."TicketWatchers" ("Ticket_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketWatchers" PRIMARY KEY ("Ticket_Id", "User_Id"));
CREATE TABLE "helpdesk"."RoomUsers" ("Room_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RoomUsers" PRIMARY KEY ("Room_Id", "User_Id"));
CREATE TABLE "helpdesk"."RoomConversationStatusUsers" ("RoomConversationStatus_Id" uuid NOT NULL, "User_Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.RoomConversationStatusUsers" PRIMARY KEY ("RoomConversationStatus_Id", "User_Id"));
CREATE TABLE "helpdesk"."TicketApproverViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketApproverViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ("ViewConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssigneeGroupViewCondition" PRIMARY KEY ("ViewConditions.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."TicketAssignmentsViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketAssignmentsViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE TABLE "helpdesk"."TicketCategoryViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Categories.Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketCategoryViewCondition" PRIMARY KEY ("ViewConditions.Id", "Categories.Id"));
CREATE TABLE "helpdesk"."TicketPriorityViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Priorities.Id" uuid NOT NULL, CONSTRAINT "PK_helpdesk.TicketPriorityViewCondition" PRIMARY KEY ("ViewConditions.Id", "Priorities.Id"));
CREATE TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Department.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRelatedDeviceDepartmentViewCondition" PRIMARY KEY ("ViewConditions.Id", "Department.Id"));
CREATE TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Devices.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRelatedDeviceViewCondition" PRIMARY KEY ("ViewConditions.Id", "Devices.Id"));
CREATE TABLE "helpdesk"."TicketRequesterGroupViewCondition" ("ViewConditions.Id" uuid NOT NULL, "UserGroups.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRequesterGroupViewCondition" PRIMARY KEY ("ViewConditions.Id", "UserGroups.Id"));
CREATE TABLE "helpdesk"."TicketRequesterViewCondition" ("ViewConditions.Id" uuid NOT NULL, "Users.Id" int4 NOT NULL, CONSTRAINT "PK_helpdesk.TicketRequesterViewCondition" PRIMARY KEY ("ViewConditions.Id", "Users.Id"));
CREATE INDEX "Absences_IX_AbsentUser_Id" ON "helpdesk"."Absences" ("AbsentUser_Id");
CREATE INDEX "Absences_IX_ReplacementUser_Id" ON "helpdesk"."Absences" ("ReplacementUser_Id");
CREATE INDEX "TicketAssignmentConditions_IX_TicketAssignment_Id" ON "helpdesk"."TicketAssignmentConditions" ("TicketAssignment_Id");
CREATE INDEX "TicketAssignments_IX_User_Id" ON "helpdesk"."TicketAssignments" ("User_Id");
CREATE INDEX "Categories_IX_ApprovalTemplateId" ON "helpdesk"."Categories" ("ApprovalTemplateId");
CREATE INDEX "Categories_IX_CategoryFolder_Id" ON "helpdesk"."Categories" ("CategoryFolder_Id");
CREATE INDEX "Categories_IX_CustomFieldForm_Id" ON "helpdesk"."Categories" ("CustomFieldForm_Id");
CREATE INDEX "Categories_IX_Label_Id" ON "helpdesk"."Categories" ("Label_Id");
CREATE INDEX "ApprovalTemplates_IX_Creator_Id" ON "helpdesk"."ApprovalTemplates" ("Creator_Id");
CREATE INDEX "ApprovalTemplatePositions_IX_ApprovalTemplateId" ON "helpdesk"."ApprovalTemplatePositions" ("ApprovalTemplateId");
CREATE INDEX "ApprovalTemplatePositions_IX_User_Id" ON "helpdesk"."ApprovalTemplatePositions" ("User_Id");
CREATE INDEX "CategoryFolders_IX_Parent_Id" ON "helpdesk"."CategoryFolders" ("Parent_Id");
CREATE INDEX "CustomFieldForms_IX_Creator_Id" ON "helpdesk"."CustomFieldForms" ("Creator_Id");
CREATE INDEX "CustomFieldFormItems_IX_CustomFieldFormId" ON "helpdesk"."CustomFieldFormItems" ("CustomFieldFormId");
CREATE INDEX "CustomFieldFormItems_IX_CustomFieldId" ON "helpdesk"."CustomFieldFormItems" ("CustomFieldId");
CREATE INDEX "CustomFields_IX_CreatorUser_Id" ON "helpdesk"."CustomFields" ("CreatorUser_Id");
CREATE INDEX "CustomFields_IX_LastUpdateUser_Id" ON "helpdesk"."CustomFields" ("LastUpdateUser_Id");
CREATE INDEX "TicketVisibilitySettings_IX_User_Id" ON "helpdesk"."TicketVisibilitySettings" ("User_Id");
CREATE INDEX "TicketVisibilityConditions_IX_TicketVisibilitySettings_Id" ON "helpdesk"."TicketVisibilityConditions" ("TicketVisibilitySettings_Id");
CREATE INDEX "UserDetails_IX_User_Id" ON "helpdesk"."UserDetails" ("User_Id");
CREATE INDEX "Articles_IX_DELETED" ON "helpdesk"."Articles" ("Deleted");
CREATE INDEX "Articles_IX_Category_Id" ON "helpdesk"."Articles" ("Category_Id");
CREATE INDEX "Articles_IX_Cover_Id" ON "helpdesk"."Articles" ("Cover_Id");
CREATE INDEX "Articles_IX_LastUpdateUser_Id" ON "helpdesk"."Articles" ("LastUpdateUser_Id");
CREATE INDEX "Articles_IX_OriginalCover_Id" ON "helpdesk"."Articles" ("OriginalCover_Id");
CREATE INDEX "Files_IX_Id" ON "helpdesk"."Files" ("Id");
CREATE INDEX "Files_IX_TargetFileId" ON "helpdesk"."Files" ("TargetFileId");
CREATE INDEX "Files_IX_PrivateMessage_Id" ON "helpdesk"."Files" ("PrivateMessage_Id");
CREATE INDEX "Files_IX_RoomMessage_Id" ON "helpdesk"."Files" ("RoomMessage_Id");
CREATE INDEX "Files_IX_Ticket_Id" ON "helpdesk"."Files" ("Ticket_Id");
CREATE INDEX "Files_IX_TicketCommentAddedEvent_Id" ON "helpdesk"."Files" ("TicketCommentAddedEvent_Id");
CREATE INDEX "Files_IX_Article_Attachment_Id" ON "helpdesk"."Files" ("Article_Attachment_Id");
CREATE INDEX "Files_IX_Article_Image_Id" ON "helpdesk"."Files" ("Article_Image_Id");
CREATE INDEX "PrivateMessages_IDX_PrivateMessage_Sender_CreationDate" ON "helpdesk"."PrivateMessages" ("Sender_Id", "CreationDate");
CREATE INDEX "PrivateMessages_IDX_PrivateMessage_Receiver_CreationDate" ON "helpdesk"."PrivateMessages" ("Receiver_Id", "CreationDate");
CREATE INDEX "RoomEvents_IDX_MessageEvent_Room_CreationDate" ON "helpdesk"."RoomEvents" ("Room_Id", "CreationDate");
CREATE INDEX "RoomEvents_IX_ResolvedBy_Id" ON "helpdesk"."RoomEvents" ("ResolvedBy_Id");
CREATE INDEX "RoomEvents_IX_Sender_Id" ON "helpdesk"."RoomEvents" ("Sender_Id");
CREATE INDEX "RoomEvents_IX_Ticket_Id" ON "helpdesk"."RoomEvents" ("Ticket_Id");
CREATE INDEX "RoomEvents_IX_NewManager_Id" ON "helpdesk"."RoomEvents" ("NewManager_Id");
CREATE INDEX "RoomEvents_IX_UserAdded_Id" ON "helpdesk"."RoomEvents" ("UserAdded_Id");
CREATE INDEX "RoomEvents_IX_UserLeft_Id" ON "helpdesk"."RoomEvents" ("UserLeft_Id");
CREATE INDEX "Rooms_IX_Manager_Id" ON "helpdesk"."Rooms" ("Manager_Id");
CREATE INDEX "Rooms_IX_Complainant_Id" ON "helpdesk"."Rooms" ("Complainant_Id");
CREATE INDEX "Rooms_IX_CurrentIssue_Id" ON "helpdesk"."Rooms" ("CurrentIssue_Id");
CREATE INDEX "Tickets_IX_Assignee_Id" ON "helpdesk"."Tickets" ("Assignee_Id");
CREATE INDEX "Tickets_IX_Category_Id" ON "helpdesk"."Tickets" ("Category_Id");
CREATE INDEX "Tickets_IX_CreatorUser_Id" ON "helpdesk"."Tickets" ("CreatorUser_Id");
CREATE INDEX "Tickets_IX_Priority_Id" ON "helpdesk"."Tickets" ("Priority_Id");
CREATE INDEX "Tickets_IX_RelatedDevice_Id" ON "helpdesk"."Tickets" ("RelatedDevice_Id");
CREATE INDEX "Tickets_IX_Requester_Id" ON "helpdesk"."Tickets" ("Requester_Id");
CREATE INDEX "TicketApprovalPathPositions_IX_TicketId" ON "helpdesk"."TicketApprovalPathPositions" ("TicketId");
CREATE INDEX "TicketApprovalPathPositions_IX_User_Id" ON "helpdesk"."TicketApprovalPathPositions" ("User_Id");
CREATE INDEX "TicketEvents_IX_TYPE" ON "helpdesk"."TicketEvents" ("Type");
CREATE INDEX "TicketEvents_IX_FixedAssetId" ON "helpdesk"."TicketEvents" ("FixedAssetId");
CREATE INDEX "TicketEvents_IX_Action_Id" ON "helpdesk"."TicketEvents" ("Action_Id");
CREATE INDEX "TicketEvents_IX_Approver_Id" ON "helpdesk"."TicketEvents" ("Approver_Id");
CREATE INDEX "TicketEvents_IX_AutomationRun_Id" ON "helpdesk"."TicketEvents" ("AutomationRun_Id");
CREATE INDEX "TicketEvents_IX_CustomField_Id" ON "helpdesk"."TicketEvents" ("CustomField_Id");
CREATE INDEX "TicketEvents_IX_NewAssignee_Id" ON "helpdesk"."TicketEvents" ("NewAssignee_Id");
CREATE INDEX "TicketEvents_IX_NewCategory_Id" ON "helpdesk"."TicketEvents" ("NewCategory_Id");
CREATE INDEX "TicketEvents_IX_NewPriority_Id" ON "helpdesk"."TicketEvents" ("NewPriority_Id");
CREATE INDEX "TicketEvents_IX_NewRelatedDevice_Id" ON "helpdesk"."TicketEvents" ("NewRelatedDevice_Id");
CREATE INDEX "TicketEvents_IX_NewRequester_Id" ON "helpdesk"."TicketEvents" ("NewRequester_Id");
CREATE INDEX "TicketEvents_IX_OldApprover_Id" ON "helpdesk"."TicketEvents" ("OldApprover_Id");
CREATE INDEX "TicketEvents_IX_OldAssignee_Id" ON "helpdesk"."TicketEvents" ("OldAssignee_Id");
CREATE INDEX "TicketEvents_IX_OldCategory_Id" ON "helpdesk"."TicketEvents" ("OldCategory_Id");
CREATE INDEX "TicketEvents_IX_OldPriority_Id" ON "helpdesk"."TicketEvents" ("OldPriority_Id");
CREATE INDEX "TicketEvents_IX_OldRelatedDevice_Id" ON "helpdesk"."TicketEvents" ("OldRelatedDevice_Id");
CREATE INDEX "TicketEvents_IX_OldRequester_Id" ON "helpdesk"."TicketEvents" ("OldRequester_Id");
CREATE INDEX "TicketEvents_IX_Ticket_Id" ON "helpdesk"."TicketEvents" ("Ticket_Id");
CREATE INDEX "TicketEvents_IX_TicketAssignment_Id" ON "helpdesk"."TicketEvents" ("TicketAssignment_Id");
CREATE INDEX "TicketEvents_IX_TicketLink_Id" ON "helpdesk"."TicketEvents" ("TicketLink_Id");
CREATE INDEX "TicketEvents_IX_User_Id" ON "helpdesk"."TicketEvents" ("User_Id");
CREATE INDEX "TicketEvents_IX_Watcher_Id" ON "helpdesk"."TicketEvents" ("Watcher_Id");
CREATE INDEX "AutomationActions_IX_Automation_Id" ON "helpdesk"."AutomationActions" ("Automation_Id");
CREATE INDEX "AutomationActions_IX_Category_Id" ON "helpdesk"."AutomationActions" ("Category_Id");
CREATE INDEX "AutomationActions_IX_Priority_Id" ON "helpdesk"."AutomationActions" ("Priority_Id");
CREATE INDEX "AutomationActions_IX_RelatedDevice_Id" ON "helpdesk"."AutomationActions" ("RelatedDevice_Id");
CREATE INDEX "Automations_IX_DELETED" ON "helpdesk"."Automations" ("Deleted");
CREATE INDEX "AutomationConditions_IX_Argument_Id" ON "helpdesk"."AutomationConditions" ("AApprovalPathConditionBase_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id1" ON "helpdesk"."AutomationConditions" ("AssigneeChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id2" ON "helpdesk"."AutomationConditions" ("AssigneeCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id3" ON "helpdesk"."AutomationConditions" ("AssigneeGroupChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id4" ON "helpdesk"."AutomationConditions" ("AssigneeGroupCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id5" ON "helpdesk"."AutomationConditions" ("CategoryChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id6" ON "helpdesk"."AutomationConditions" ("CategoryCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id7" ON "helpdesk"."AutomationConditions" ("PriorityChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id8" ON "helpdesk"."AutomationConditions" ("PriorityCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id9" ON "helpdesk"."AutomationConditions" ("RelatedDeviceChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id10" ON "helpdesk"."AutomationConditions" ("RelatedDeviceCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id11" ON "helpdesk"."AutomationConditions" ("RelatedDeviceDepartmentCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id12" ON "helpdesk"."AutomationConditions" ("RequesterChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id13" ON "helpdesk"."AutomationConditions" ("RequesterCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id14" ON "helpdesk"."AutomationConditions" ("RequesterGroupChangedCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Argument_Id15" ON "helpdesk"."AutomationConditions" ("RequesterGroupCondition_Argument_Id");
CREATE INDEX "AutomationConditions_IX_Automation_Id" ON "helpdesk"."AutomationConditions" ("Automation_Conditions_Id");
CREATE INDEX "AutomationRuns_IX_Automation_Id" ON "helpdesk"."AutomationRuns" ("Automation_Id");
CREATE INDEX "AutomationActionRuns_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionRuns" ("AutomationAction_Id");
CREATE INDEX "AutomationActionRuns_IX_TicketEvent_Id" ON "helpdesk"."AutomationActionRuns" ("TicketEvent_Id");
CREATE INDEX "AutomationActionRuns_IX_AutomationRun_Id" ON "helpdesk"."AutomationActionRuns" ("AutomationRun_Id");
CREATE INDEX "TicketLinks_IX_Source_Id" ON "helpdesk"."TicketLinks" ("Source_Id");
CREATE INDEX "TicketLinks_IX_Target_Id" ON "helpdesk"."TicketLinks" ("Target_Id");
CREATE INDEX "TicketLinks_IX_User_Id" ON "helpdesk"."TicketLinks" ("User_Id");
CREATE INDEX "TicketAutomationActionErrors_IX_TicketAutomationActionFailed_Id" ON "helpdesk"."TicketAutomationActionErrors" ("TicketAutomationActionFailed_Id");
CREATE INDEX "TicketMailReceivingAddresses_IX_TicketId" ON "helpdesk"."TicketMailReceivingAddresses" ("TicketId");
CREATE INDEX "TicketMailReceivingAddresses_IX_Email" ON "helpdesk"."TicketMailReceivingAddresses" ("Email");
CREATE INDEX "TicketMetricEvents_IX_IsTicketMainOverRunEvent_OverRunDate" ON "helpdesk"."TicketMetricEvents" ("IsTicketMainOverRunEvent", "OverRunDate");
CREATE INDEX "TicketMetricEvents_IX_EventOrigin_Id" ON "helpdesk"."TicketMetricEvents" ("EventOrigin_Id");
CREATE INDEX "TicketMetricEvents_IX_Metric_Id" ON "helpdesk"."TicketMetricEvents" ("Metric_Id");
CREATE INDEX "TicketMetricEvents_IX_Ticket_Id" ON "helpdesk"."TicketMetricEvents" ("Ticket_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_FreeWorkDayFinished_Id" ON "helpdesk"."TicketMetricEventOrigins" ("FreeWorkDayFinished_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_FreeWorkDayStarted_Id" ON "helpdesk"."TicketMetricEventOrigins" ("FreeWorkDayStarted_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketAssigneeChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketAssigneeChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCategoryChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCategoryChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCommentAddedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCommentAddedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketCreatedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketCreatedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketDeletedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketDeletedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketPriorityChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketPriorityChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketRequesterChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketRequesterChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_TicketStatusChangedEvent_Id" ON "helpdesk"."TicketMetricEventOrigins" ("TicketStatusChangedEvent_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_ToUserGroup_Id" ON "helpdesk"."TicketMetricEventOrigins" ("ToUserGroup_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserAdded_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserAdded_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_FromUserGroup_Id" ON "helpdesk"."TicketMetricEventOrigins" ("FromUserGroup_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_UserRemoved_Id" ON "helpdesk"."TicketMetricEventOrigins" ("UserRemoved_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_WeekDayWorkHoursFinished_Id" ON "helpdesk"."TicketMetricEventOrigins" ("WeekDayWorkHoursFinished_Id");
CREATE INDEX "TicketMetricEventOrigins_IX_WeekDayWorkHoursStarted_Id" ON "helpdesk"."TicketMetricEventOrigins" ("WeekDayWorkHoursStarted_Id");
CREATE INDEX "FreeWorkDays_IX_SingleFreeWorkDayEnd" ON "helpdesk"."FreeWorkDays" ("EndDate");
CREATE INDEX "FreeWorkDays_IX_SingleFreeWorkDayStart" ON "helpdesk"."FreeWorkDays" ("StartDate");
CREATE INDEX "WeekDayWorkHours_IX_Week_Id" ON "helpdesk"."WeekDayWorkHours" ("Week_Id");
CREATE INDEX "Metrics_IX_ServiceLevelAgreement_Id" ON "helpdesk"."Metrics" ("ServiceLevelAgreement_Id");
CREATE INDEX "Metrics_IX_WeekWorkingHours_Id" ON "helpdesk"."Metrics" ("WeekWorkingHours_Id");
CREATE INDEX "MetricConditions_IX_Metric_Id" ON "helpdesk"."MetricConditions" ("Metric_Id");
CREATE INDEX "TicketAssets_IX_TicketId" ON "helpdesk"."TicketAssets" ("TicketId");
CREATE INDEX "TicketAssets_IX_FixedAssetId" ON "helpdesk"."TicketAssets" ("FixedAssetId");
CREATE UNIQUE INDEX "TicketCustomFields_IX_Ticket_Id_CustomField_Id" ON "helpdesk"."TicketCustomFields" ("Ticket_Id", "CustomField_Id");
CREATE INDEX "TicketCustomFields_IX_CustomField_Id" ON "helpdesk"."TicketCustomFields" ("CustomField_Id");
CREATE INDEX "TicketCustomFields_IX_TextValue" ON "helpdesk"."TicketCustomFields" ("TextValue");
CREATE INDEX "TicketCustomFields_IX_NumberIntValue" ON "helpdesk"."TicketCustomFields" ("NumberIntValue");
CREATE INDEX "TicketCustomFields_IX_NumberDecimalValue" ON "helpdesk"."TicketCustomFields" ("NumberDecimalValue");
CREATE INDEX "TicketCustomFields_IX_BoolValue" ON "helpdesk"."TicketCustomFields" ("BoolValue");
CREATE INDEX "TicketCustomFields_IX_DateTimeValue" ON "helpdesk"."TicketCustomFields" ("DateTimeValue");
CREATE INDEX "Thumbnails_IX_OriginalFile_Id" ON "helpdesk"."Thumbnails" ("OriginalFile_Id");
CREATE INDEX "BusEvents_IX_Handled" ON "helpdesk"."BusEvents" ("Handled", "CreationDate");
CREATE INDEX "BusEvents_IX_CreationDate" ON "helpdesk"."BusEvents" ("CreationDate");
CREATE INDEX "BusEvents_IX_HandleTimestamp" ON "helpdesk"."BusEvents" ("HandleTimestamp");
CREATE INDEX "ConversationStatus_IX_User_Id" ON "helpdesk"."ConversationStatus" ("User_Id");
CREATE INDEX "ConversationStatus_IX_Interlocutor_Id" ON "helpdesk"."ConversationStatus" ("Interlocutor_Id");
CREATE INDEX "ConversationStatus_IX_Room_Id" ON "helpdesk"."ConversationStatus" ("Room_Id");
CREATE INDEX "EmailStamps_IX_MessageId" ON "helpdesk"."EmailStamps" ("MessageId");
CREATE INDEX "EmailStamps_IX_AbsenceId" ON "helpdesk"."EmailStamps" ("AbsenceId");
CREATE INDEX "EmailStamps_IX_From_Id" ON "helpdesk"."EmailStamps" ("From_Id");
CREATE INDEX "EmailStamps_IX_To_Id" ON "helpdesk"."EmailStamps" ("To_Id");
CREATE INDEX "EmailStamps_IX_Metric_Id" ON "helpdesk"."EmailStamps" ("Metric_Id");
CREATE INDEX "EmailStamps_IX_Ticket_Id" ON "helpdesk"."EmailStamps" ("Ticket_Id");
CREATE INDEX "EmailStamps_IX_Ticket_Id1" ON "helpdesk"."EmailStamps" ("Ticket_Id1");
CREATE INDEX "EmailStamps_IX_TicketEvent_Id" ON "helpdesk"."EmailStamps" ("TicketEvent_Id");
CREATE INDEX "FavoriteContacts_IX_FavoriteUser_Id" ON "helpdesk"."FavoriteContacts" ("FavoriteUser_Id");
CREATE INDEX "FavoriteContacts_IX_User_Id" ON "helpdesk"."FavoriteContacts" ("User_Id");
CREATE INDEX "Filters_IX_Category_Id" ON "helpdesk"."Filters" ("Category_Id");
CREATE INDEX "Filters_IX_Category_Id1" ON "helpdesk"."Filters" ("Category_Id1");
CREATE INDEX "Filters_IX_Department_Id" ON "helpdesk"."Filters" ("Department_Id");
CREATE INDEX "Filters_IX_Category_Id2" ON "helpdesk"."Filters" ("Category_Id2");
CREATE INDEX "Filters_IX_Initiator_Id" ON "helpdesk"."Filters" ("Initiator_Id");
CREATE INDEX "Filters_IX_Assignee_Id" ON "helpdesk"."Filters" ("Assignee_Id");
CREATE INDEX "Filters_IX_Priority_Id" ON "helpdesk"."Filters" ("Priority_Id");
CREATE INDEX "GlobalUserViews_IX_User_Id" ON "helpdesk"."GlobalUserViews" ("User_Id");
CREATE INDEX "GlobalUserViews_IX_View_Id" ON "helpdesk"."GlobalUserViews" ("View_Id");
CREATE INDEX "GlobalUserViews_IX_GlobalViewsAggregation_Id" ON "helpdesk"."GlobalUserViews" ("GlobalViewsAggregation_Id");
CREATE INDEX "Views_IX_UserCustomFiltering_Id" ON "helpdesk"."Views" ("UserCustomFiltering_Id");
CREATE INDEX "ViewConditions_IX_View_Id" ON "helpdesk"."ViewConditions" ("View_Conditions_Id");
CREATE INDEX "UserCustomFilterings_IX_Id" ON "helpdesk"."UserCustomFilterings" ("Id");
CREATE INDEX "HandlerEvents_IX_EventId" ON "helpdesk"."HandlerEvents" ("EventId");
CREATE INDEX "HandlerEvents_IX_Handled" ON "helpdesk"."HandlerEvents" ("Handled", "CreationDate");
CREATE INDEX "HandlerEvents_IX_Group" ON "helpdesk"."HandlerEvents" ("Group");
CREATE INDEX "HandlerEvents_IX_CreationDate" ON "helpdesk"."HandlerEvents" ("CreationDate");
CREATE INDEX "HandlerEvents_IX_HandleTimestamp" ON "helpdesk"."HandlerEvents" ("HandleTimestamp");
CREATE INDEX "Notifications_IX_RecipientId_CreationDate" ON "helpdesk"."Notifications" ("RecipientId", "CreationDate");
CREATE INDEX "Notifications_IX_RecipientId_IsRead" ON "helpdesk"."Notifications" ("RecipientId", "IsRead");
CREATE INDEX "Notifications_IX_AbsentUser_Id" ON "helpdesk"."Notifications" ("AbsentUser_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id" ON "helpdesk"."Notifications" ("OriginUser_Id");
CREATE INDEX "Notifications_IX_AutomationActionRun_Id" ON "helpdesk"."Notifications" ("AutomationActionRun_Id");
CREATE INDEX "Notifications_IX_DisabledOrNotActivatedUser_Id" ON "helpdesk"."Notifications" ("DisabledOrNotActivatedUser_Id");
CREATE INDEX "Notifications_IX_AutomationRun_Id" ON "helpdesk"."Notifications" ("AutomationRun_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id1" ON "helpdesk"."Notifications" ("OriginUser_Id1");
CREATE INDEX "Notifications_IX_CommentAuthor_Id" ON "helpdesk"."Notifications" ("CommentAuthor_Id");
CREATE INDEX "Notifications_IX_Assignee_Id" ON "helpdesk"."Notifications" ("Assignee_Id");
CREATE INDEX "Notifications_IX_Creator_Id" ON "helpdesk"."Notifications" ("Creator_Id");
CREATE INDEX "Notifications_IX_Requester_Id" ON "helpdesk"."Notifications" ("Requester_Id");
CREATE INDEX "Notifications_IX_NewAssignee_Id" ON "helpdesk"."Notifications" ("NewAssignee_Id");
CREATE INDEX "Notifications_IX_OldAssignee_Id" ON "helpdesk"."Notifications" ("OldAssignee_Id");
CREATE INDEX "Notifications_IX_TicketEvent_Id" ON "helpdesk"."Notifications" ("TicketEvent_Id");
CREATE INDEX "Notifications_IX_NewRequester_Id" ON "helpdesk"."Notifications" ("NewRequester_Id");
CREATE INDEX "Notifications_IX_OldRequester_Id" ON "helpdesk"."Notifications" ("OldRequester_Id");
CREATE INDEX "Notifications_IX_OriginUser_Id2" ON "helpdesk"."Notifications" ("OriginUser_Id2");
CREATE INDEX "Notifications_IX_WatchedTicket_Id" ON "helpdesk"."Notifications" ("WatchedTicket_Id");
CREATE INDEX "DepartmentDepartmentTicketAssignmentConditions_IX_DepartmentTic" ON "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("DepartmentTicketAssignmentCondition_Id");
CREATE INDEX "DepartmentDepartmentTicketAssignmentConditions_IX_Department_Id" ON "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ("Department_Id");
CREATE INDEX "RequesterUserGroupsTicketAssignmentConditionUserGroups_IX_Reque" ON "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("RequesterUserGroupsTicketAssignmentCondition_Id");
CREATE INDEX "RequesterUserGroupsTicketAssignmentConditionUserGroups_IX_UserG" ON "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ("UserGroup_Id");
CREATE INDEX "ArticleCategoriesVisibleForGroups_IX_Categories.Id" ON "helpdesk"."ArticleCategoriesVisibleForGroups" ("Categories.Id");
CREATE INDEX "ArticleCategoriesVisibleForGroups_IX_UserGroups.Id" ON "helpdesk"."ArticleCategoriesVisibleForGroups" ("UserGroups.Id");
CREATE INDEX "TicketCategoriesVisibleForGroups_IX_Categories.Id" ON "helpdesk"."TicketCategoriesVisibleForGroups" ("Categories.Id");
CREATE INDEX "TicketCategoriesVisibleForGroups_IX_UserGroups.Id" ON "helpdesk"."TicketCategoriesVisibleForGroups" ("UserGroups.Id");
CREATE INDEX "CategoryCategoryTicketAssignmentConditions_IX_CategoryTicketAss" ON "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("CategoryTicketAssignmentCondition_Id");
CREATE INDEX "CategoryCategoryTicketAssignmentConditions_IX_Category_Id" ON "helpdesk"."CategoryCategoryTicketAssignmentConditions" ("Category_Id");
CREATE INDEX "TicketCategoryVisibilityConditionCategories_IX_TicketCategoryVi" ON "helpdesk"."TicketCategoryVisibilityConditionCategories" ("TicketCategoryVisibilityCondition_Id");
CREATE INDEX "TicketCategoryVisibilityConditionCategories_IX_Category_Id" ON "helpdesk"."TicketCategoryVisibilityConditionCategories" ("Category_Id");
CREATE INDEX "TicketRequesterGroupVisibilityConditionUserGroups_IX_TicketRequ" ON "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("TicketRequesterGroupVisibilityCondition_Id");
CREATE INDEX "TicketRequesterGroupVisibilityConditionUserGroups_IX_UserGroup_" ON "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ("UserGroup_Id");
CREATE INDEX "MessageEventUsers_IX_MessageEvent_Id" ON "helpdesk"."MessageEventUsers" ("MessageEvent_Id");
CREATE INDEX "MessageEventUsers_IX_User_Id" ON "helpdesk"."MessageEventUsers" ("User_Id");
CREATE INDEX "AutomationActionArticles_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionArticles" ("AutomationAction_Id");
CREATE INDEX "AutomationActionArticles_IX_Article_Id" ON "helpdesk"."AutomationActionArticles" ("Article_Id");
CREATE INDEX "AutomationActionFiles_IX_AutomationAction_Id" ON "helpdesk"."AutomationActionFiles" ("AutomationAction_Id");
CREATE INDEX "AutomationActionFiles_IX_File_Id" ON "helpdesk"."AutomationActionFiles" ("File_Id");
CREATE INDEX "AddTicketWatcherActionUsers_IX_AddTicketWatcherAction_Id" ON "helpdesk"."AddTicketWatcherActionUsers" ("AddTicketWatcherAction_Id");
CREATE INDEX "AddTicketWatcherActionUsers_IX_User_Id" ON "helpdesk"."AddTicketWatcherActionUsers" ("User_Id");
CREATE INDEX "TicketCommentAddedEventArticles_IX_TicketCommentAddedEvent_Id" ON "helpdesk"."TicketCommentAddedEventArticles" ("TicketCommentAddedEvent_Id");
CREATE INDEX "TicketCommentAddedEventArticles_IX_Article_Id" ON "helpdesk"."TicketCommentAddedEventArticles" ("Article_Id");
CREATE INDEX "AssigneeGroupsMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."AssigneeGroupsMetricCondition" ("MetricConditions.Id");
CREATE INDEX "AssigneeGroupsMetricCondition_IX_UserGroups.Id" ON "helpdesk"."AssigneeGroupsMetricCondition" ("UserGroups.Id");
CREATE INDEX "AssigneeMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."AssigneeMetricCondition" ("MetricConditions.Id");
CREATE INDEX "AssigneeMetricCondition_IX_Users.Id" ON "helpdesk"."AssigneeMetricCondition" ("Users.Id");
CREATE INDEX "CategoriesMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."CategoriesMetricCondition" ("MetricConditions.Id");
CREATE INDEX "CategoriesMetricCondition_IX_Categories.Id" ON "helpdesk"."CategoriesMetricCondition" ("Categories.Id");
CREATE INDEX "PrioritiesMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."PrioritiesMetricCondition" ("MetricConditions.Id");
CREATE INDEX "PrioritiesMetricCondition_IX_Priorities.Id" ON "helpdesk"."PrioritiesMetricCondition" ("Priorities.Id");
CREATE INDEX "RequestorGroupsMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."RequestorGroupsMetricCondition" ("MetricConditions.Id");
CREATE INDEX "RequestorGroupsMetricCondition_IX_UserGroups.Id" ON "helpdesk"."RequestorGroupsMetricCondition" ("UserGroups.Id");
CREATE INDEX "RequestorMetricCondition_IX_MetricConditions.Id" ON "helpdesk"."RequestorMetricCondition" ("MetricConditions.Id");
CREATE INDEX "RequestorMetricCondition_IX_Users.Id" ON "helpdesk"."RequestorMetricCondition" ("Users.Id");
CREATE INDEX "TicketWatchers_IX_Ticket_Id" ON "helpdesk"."TicketWatchers" ("Ticket_Id");
CREATE INDEX "TicketWatchers_IX_User_Id" ON "helpdesk"."TicketWatchers" ("User_Id");
CREATE INDEX "RoomUsers_IX_Room_Id" ON "helpdesk"."RoomUsers" ("Room_Id");
CREATE INDEX "RoomUsers_IX_User_Id" ON "helpdesk"."RoomUsers" ("User_Id");
CREATE INDEX "RoomConversationStatusUsers_IX_RoomConversationStatus_Id" ON "helpdesk"."RoomConversationStatusUsers" ("RoomConversationStatus_Id");
CREATE INDEX "RoomConversationStatusUsers_IX_User_Id" ON "helpdesk"."RoomConversationStatusUsers" ("User_Id");
CREATE INDEX "TicketApproverViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketApproverViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketApproverViewCondition_IX_Users.Id" ON "helpdesk"."TicketApproverViewCondition" ("Users.Id");
CREATE INDEX "TicketAssigneeGroupViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketAssigneeGroupViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketAssigneeGroupViewCondition_IX_UserGroups.Id" ON "helpdesk"."TicketAssigneeGroupViewCondition" ("UserGroups.Id");
CREATE INDEX "TicketAssignmentsViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketAssignmentsViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketAssignmentsViewCondition_IX_Users.Id" ON "helpdesk"."TicketAssignmentsViewCondition" ("Users.Id");
CREATE INDEX "TicketCategoryViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketCategoryViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketCategoryViewCondition_IX_Categories.Id" ON "helpdesk"."TicketCategoryViewCondition" ("Categories.Id");
CREATE INDEX "TicketPriorityViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketPriorityViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketPriorityViewCondition_IX_Priorities.Id" ON "helpdesk"."TicketPriorityViewCondition" ("Priorities.Id");
CREATE INDEX "TicketRelatedDeviceDepartmentViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRelatedDeviceDepartmentViewCondition_IX_Department.Id" ON "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ("Department.Id");
CREATE INDEX "TicketRelatedDeviceViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRelatedDeviceViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRelatedDeviceViewCondition_IX_Devices.Id" ON "helpdesk"."TicketRelatedDeviceViewCondition" ("Devices.Id");
CREATE INDEX "TicketRequesterGroupViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRequesterGroupViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRequesterGroupViewCondition_IX_UserGroups.Id" ON "helpdesk"."TicketRequesterGroupViewCondition" ("UserGroups.Id");
CREATE INDEX "TicketRequesterViewCondition_IX_ViewConditions.Id" ON "helpdesk"."TicketRequesterViewCondition" ("ViewConditions.Id");
CREATE INDEX "TicketRequesterViewCondition_IX_Users.Id" ON "helpdesk"."TicketRequesterViewCondition" ("Users.Id");
ALTER TABLE "helpdesk"."Absences" ADD CONSTRAINT "FK_helpdesk.Absences_interoperability.Users_AbsentUser_Id" FOREIGN KEY ("AbsentUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Absences" ADD CONSTRAINT "FK_helpdesk.Absences_interoperability.Users_ReplacementUser_Id" FOREIGN KEY ("ReplacementUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentConditions_helpdesk.TicketAssignmen" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignments" ADD CONSTRAINT "FK_helpdesk.TicketAssignments_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.ApprovalTemplates_ApprovalTempl" FOREIGN KEY ("ApprovalTemplateId") REFERENCES "helpdesk"."ApprovalTemplates" ("Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.CategoryFolders_CategoryFolder_" FOREIGN KEY ("CategoryFolder_Id") REFERENCES "helpdesk"."CategoryFolders" ("Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.CustomFieldForms_CustomFieldFor" FOREIGN KEY ("CustomFieldForm_Id") REFERENCES "helpdesk"."CustomFieldForms" ("Id");
ALTER TABLE "helpdesk"."Categories" ADD CONSTRAINT "FK_helpdesk.Categories_helpdesk.Labels_Label_Id" FOREIGN KEY ("Label_Id") REFERENCES "helpdesk"."Labels" ("Id");
ALTER TABLE "helpdesk"."ApprovalTemplates" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplates_interoperability.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ApprovalTemplatePositions" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplatePositions_interoperability.Users_Us" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."ApprovalTemplatePositions" ADD CONSTRAINT "FK_helpdesk.ApprovalTemplatePositions_helpdesk.ApprovalTemplate" FOREIGN KEY ("ApprovalTemplateId") REFERENCES "helpdesk"."ApprovalTemplates" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoryFolders" ADD CONSTRAINT "FK_helpdesk.CategoryFolders_helpdesk.CategoryFolders_Parent_Id" FOREIGN KEY ("Parent_Id") REFERENCES "helpdesk"."CategoryFolders" ("Id");
ALTER TABLE "helpdesk"."CustomFieldForms" ADD CONSTRAINT "FK_helpdesk.CustomFieldForms_interoperability.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."CustomFieldFormItems" ADD CONSTRAINT "FK_helpdesk.CustomFieldFormItems_helpdesk.CustomFields_CustomFi" FOREIGN KEY ("CustomFieldId") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."CustomFieldFormItems" ADD CONSTRAINT "FK_helpdesk.CustomFieldFormItems_helpdesk.CustomFieldForms_Cust" FOREIGN KEY ("CustomFieldFormId") REFERENCES "helpdesk"."CustomFieldForms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CustomFields" ADD CONSTRAINT "FK_helpdesk.CustomFields_interoperability.Users_CreatorUser_Id" FOREIGN KEY ("CreatorUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."CustomFields" ADD CONSTRAINT "FK_helpdesk.CustomFields_interoperability.Users_LastUpdateUser_" FOREIGN KEY ("LastUpdateUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketVisibilitySettings" ADD CONSTRAINT "FK_helpdesk.TicketVisibilitySettings_interoperability.Users_Use" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketVisibilityConditions" ADD CONSTRAINT "FK_helpdesk.TicketVisibilityConditions_helpdesk.TicketVisibilit" FOREIGN KEY ("TicketVisibilitySettings_Id") REFERENCES "helpdesk"."TicketVisibilitySettings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserDetails" ADD CONSTRAINT "FK_helpdesk.UserDetails_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_Cover_Id" FOREIGN KEY ("Cover_Id") REFERENCES "helpdesk"."Files" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_interoperability.Users_LastUpdateUser_Id" FOREIGN KEY ("LastUpdateUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Articles" ADD CONSTRAINT "FK_helpdesk.Articles_helpdesk.Files_OriginalCover_Id" FOREIGN KEY ("OriginalCover_Id") REFERENCES "helpdesk"."Files" ("Id");
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.FileDatas_Id" FOREIGN KEY ("Id") REFERENCES "helpdesk"."FileDatas" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.PrivateMessages_PrivateMessage_Id" FOREIGN KEY ("PrivateMessage_Id") REFERENCES "helpdesk"."PrivateMessages" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.RoomEvents_RoomMessage_Id" FOREIGN KEY ("RoomMessage_Id") REFERENCES "helpdesk"."RoomEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Files_TargetFileId" FOREIGN KEY ("TargetFileId") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.TicketEvents_TicketCommentAddedEvent" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Attachment_Id" FOREIGN KEY ("Article_Attachment_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Files" ADD CONSTRAINT "FK_helpdesk.Files_helpdesk.Articles_Article_Image_Id" FOREIGN KEY ("Article_Image_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrivateMessages" ADD CONSTRAINT "FK_helpdesk.PrivateMessages_interoperability.Users_Receiver_Id" FOREIGN KEY ("Receiver_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrivateMessages" ADD CONSTRAINT "FK_helpdesk.PrivateMessages_interoperability.Users_Sender_Id" FOREIGN KEY ("Sender_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.RoomEvents_ResolvedBy_Id" FOREIGN KEY ("ResolvedBy_Id") REFERENCES "helpdesk"."RoomEvents" ("Id");
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_interoperability.Users_Sender_Id" FOREIGN KEY ("Sender_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_interoperability.Users_NewManager_Id" FOREIGN KEY ("NewManager_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_interoperability.Users_UserAdded_Id" FOREIGN KEY ("UserAdded_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomEvents" ADD CONSTRAINT "FK_helpdesk.RoomEvents_interoperability.Users_UserLeft_Id" FOREIGN KEY ("UserLeft_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_interoperability.Users_Manager_Id" FOREIGN KEY ("Manager_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_interoperability.Users_Complainant_Id" FOREIGN KEY ("Complainant_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Rooms" ADD CONSTRAINT "FK_helpdesk.Rooms_helpdesk.RoomEvents_CurrentIssue_Id" FOREIGN KEY ("CurrentIssue_Id") REFERENCES "helpdesk"."RoomEvents" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_interoperability.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_interoperability.Users_CreatorUser_Id" FOREIGN KEY ("CreatorUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_interoperability.Devices_RelatedDevice_Id" FOREIGN KEY ("RelatedDevice_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."Tickets" ADD CONSTRAINT "FK_helpdesk.Tickets_interoperability.Users_Requester_Id" FOREIGN KEY ("Requester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "FK_helpdesk.TicketApprovalPathPositions_interoperability.Users_" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "FK_helpdesk.TicketApprovalPathPositions_helpdesk.Tickets_Ticket" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.AutomationActions_Action_Id" FOREIGN KEY ("Action_Id") REFERENCES "helpdesk"."AutomationActions" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_Approver_Id" FOREIGN KEY ("Approver_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.AutomationRuns_AutomationRun_" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.CustomFields_CustomField_Id" FOREIGN KEY ("CustomField_Id") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_NewAssignee_Id" FOREIGN KEY ("NewAssignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Categories_NewCategory_Id" FOREIGN KEY ("NewCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Priorities_NewPriority_Id" FOREIGN KEY ("NewPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Devices_NewRelatedDev" FOREIGN KEY ("NewRelatedDevice_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_NewRequester_Id" FOREIGN KEY ("NewRequester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_OldApprover_Id" FOREIGN KEY ("OldApprover_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_OldAssignee_Id" FOREIGN KEY ("OldAssignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Categories_OldCategory_Id" FOREIGN KEY ("OldCategory_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Priorities_OldPriority_Id" FOREIGN KEY ("OldPriority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Devices_OldRelatedDev" FOREIGN KEY ("OldRelatedDevice_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_OldRequester_Id" FOREIGN KEY ("OldRequester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.TicketAssignments_TicketAssig" FOREIGN KEY ("TicketAssignment_Id") REFERENCES "helpdesk"."TicketAssignments" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_helpdesk.TicketLinks_TicketLink_Id" FOREIGN KEY ("TicketLink_Id") REFERENCES "helpdesk"."TicketLinks" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."TicketEvents" ADD CONSTRAINT "FK_helpdesk.TicketEvents_interoperability.Users_Watcher_Id" FOREIGN KEY ("Watcher_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Automations_Automation_I" FOREIGN KEY ("Automation_Id") REFERENCES "helpdesk"."Automations" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationActions" ADD CONSTRAINT "FK_helpdesk.AutomationActions_interoperability.Devices_RelatedD" FOREIGN KEY ("RelatedDevice_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_AApprov" FOREIGN KEY ("AApprovalPathConditionBase_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_Assigne" FOREIGN KEY ("AssigneeChangedCondition_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_Assig_2" FOREIGN KEY ("AssigneeCondition_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.UserGroups_As" FOREIGN KEY ("AssigneeGroupChangedCondition_Argument_Id") REFERENCES "interoperability"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.UserGroups__2" FOREIGN KEY ("AssigneeGroupCondition_Argument_Id") REFERENCES "interoperability"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Categories_CategoryCh" FOREIGN KEY ("CategoryChangedCondition_Argument_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Categories_Category_2" FOREIGN KEY ("CategoryCondition_Argument_Id") REFERENCES "helpdesk"."Categories" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Priorities_PriorityCh" FOREIGN KEY ("PriorityChangedCondition_Argument_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Priorities_Priority_2" FOREIGN KEY ("PriorityCondition_Argument_Id") REFERENCES "helpdesk"."Priorities" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Devices_Relat" FOREIGN KEY ("RelatedDeviceChangedCondition_Argument_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Devices_Rel_2" FOREIGN KEY ("RelatedDeviceCondition_Argument_Id") REFERENCES "interoperability"."Devices" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Departments_R" FOREIGN KEY ("RelatedDeviceDepartmentCondition_Argument_Id") REFERENCES "interoperability"."Departments" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_Request" FOREIGN KEY ("RequesterChangedCondition_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.Users_Reque_2" FOREIGN KEY ("RequesterCondition_Argument_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.UserGroups__3" FOREIGN KEY ("RequesterGroupChangedCondition_Argument_Id") REFERENCES "interoperability"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_interoperability.UserGroups__4" FOREIGN KEY ("RequesterGroupCondition_Argument_Id") REFERENCES "interoperability"."UserGroups" ("Id");
ALTER TABLE "helpdesk"."AutomationConditions" ADD CONSTRAINT "FK_helpdesk.AutomationConditions_helpdesk.Automations_Automatio" FOREIGN KEY ("Automation_Conditions_Id") REFERENCES "helpdesk"."Automations" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationRuns" ADD CONSTRAINT "FK_helpdesk.AutomationRuns_helpdesk.Automations_Automation_Id" FOREIGN KEY ("Automation_Id") REFERENCES "helpdesk"."Automations" ("Id");
ALTER TABLE "helpdesk"."AutomationActionRuns" ADD CONSTRAINT "FK_helpdesk.AutomationActionRuns_helpdesk.AutomationActions_Aut" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionRuns" ADD CONSTRAINT "FK_helpdesk.AutomationActionRuns_helpdesk.TicketEvents_TicketEv" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionRuns" ADD CONSTRAINT "FK_helpdesk.AutomationActionRuns_helpdesk.AutomationRuns_Automa" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Source_Id" FOREIGN KEY ("Source_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_helpdesk.Tickets_Target_Id" FOREIGN KEY ("Target_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketLinks" ADD CONSTRAINT "FK_helpdesk.TicketLinks_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAutomationActionErrors" ADD CONSTRAINT "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_" FOREIGN KEY ("TicketAutomationActionFailed_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMailReceivingAddresses" ADD CONSTRAINT "FK_helpdesk.TicketMailReceivingAddresses_helpdesk.Tickets_Ticke" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin" FOREIGN KEY ("EventOrigin_Id") REFERENCES "helpdesk"."TicketMetricEventOrigins" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEvents" ADD CONSTRAINT "FK_helpdesk.TicketMetricEvents_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.FreeWorkDays_Free" FOREIGN KEY ("FreeWorkDayFinished_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.FreeWorkDays_Fr_2" FOREIGN KEY ("FreeWorkDayStarted_Id") REFERENCES "helpdesk"."FreeWorkDays" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Tick" FOREIGN KEY ("TicketAssigneeChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_2" FOREIGN KEY ("TicketCategoryChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_3" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_4" FOREIGN KEY ("TicketCreatedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_5" FOREIGN KEY ("TicketDeletedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_6" FOREIGN KEY ("TicketPriorityChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_7" FOREIGN KEY ("TicketRequesterChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.TicketEvents_Ti_8" FOREIGN KEY ("TicketStatusChangedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_interoperability.UserGroup" FOREIGN KEY ("ToUserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_interoperability.Users_Use" FOREIGN KEY ("UserAdded_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_interoperability.UserGro_2" FOREIGN KEY ("FromUserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_interoperability.Users_U_2" FOREIGN KEY ("UserRemoved_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.WeekDayWorkHours_" FOREIGN KEY ("WeekDayWorkHoursFinished_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketMetricEventOrigins" ADD CONSTRAINT "FK_helpdesk.TicketMetricEventOrigins_helpdesk.WeekDayWorkHour_2" FOREIGN KEY ("WeekDayWorkHoursStarted_Id") REFERENCES "helpdesk"."WeekDayWorkHours" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."WeekDayWorkHours" ADD CONSTRAINT "FK_helpdesk.WeekDayWorkHours_helpdesk.Weeks_Week_Id" FOREIGN KEY ("Week_Id") REFERENCES "helpdesk"."Weeks" ("Id");
ALTER TABLE "helpdesk"."Metrics" ADD CONSTRAINT "FK_helpdesk.Metrics_helpdesk.ServiceLevelAgreements_ServiceLeve" FOREIGN KEY ("ServiceLevelAgreement_Id") REFERENCES "helpdesk"."ServiceLevelAgreements" ("Id");
ALTER TABLE "helpdesk"."Metrics" ADD CONSTRAINT "FK_helpdesk.Metrics_helpdesk.Weeks_WeekWorkingHours_Id" FOREIGN KEY ("WeekWorkingHours_Id") REFERENCES "helpdesk"."Weeks" ("Id");
ALTER TABLE "helpdesk"."MetricConditions" ADD CONSTRAINT "FK_helpdesk.MetricConditions_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."TicketAssets" ADD CONSTRAINT "FK_helpdesk.TicketAssets_helpdesk.Tickets_TicketId" FOREIGN KEY ("TicketId") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCustomFields" ADD CONSTRAINT "FK_helpdesk.TicketCustomFields_helpdesk.CustomFields_CustomFiel" FOREIGN KEY ("CustomField_Id") REFERENCES "helpdesk"."CustomFields" ("Id");
ALTER TABLE "helpdesk"."TicketCustomFields" ADD CONSTRAINT "FK_helpdesk.TicketCustomFields_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Thumbnails" ADD CONSTRAINT "FK_helpdesk.Thumbnails_helpdesk.Files_OriginalFile_Id" FOREIGN KEY ("OriginalFile_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_interoperability.Users_Interlocu" FOREIGN KEY ("Interlocutor_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ConversationStatus" ADD CONSTRAINT "FK_helpdesk.ConversationStatus_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_interoperability.Users_From_Id" FOREIGN KEY ("From_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_interoperability.Users_To_Id" FOREIGN KEY ("To_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Metrics_Metric_Id" FOREIGN KEY ("Metric_Id") REFERENCES "helpdesk"."Metrics" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.Tickets_Ticket_Id1" FOREIGN KEY ("Ticket_Id1") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."EmailStamps" ADD CONSTRAINT "FK_helpdesk.EmailStamps_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."FavoriteContacts" ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_interoperability.Users_FavoriteUse" FOREIGN KEY ("FavoriteUser_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."FavoriteContacts" ADD CONSTRAINT "FK_helpdesk.FavoriteContacts_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id1" FOREIGN KEY ("Category_Id1") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_interoperability.Departments_Department_Id" FOREIGN KEY ("Department_Id") REFERENCES "interoperability"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_interoperability.Users_Initiator_Id" FOREIGN KEY ("Initiator_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_interoperability.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Categories_Category_Id2" FOREIGN KEY ("Category_Id2") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Filters" ADD CONSTRAINT "FK_helpdesk.Filters_helpdesk.Priorities_Priority_Id" FOREIGN KEY ("Priority_Id") REFERENCES "helpdesk"."Priorities" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.Views_View_Id" FOREIGN KEY ("View_Id") REFERENCES "helpdesk"."Views" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."GlobalUserViews" ADD CONSTRAINT "FK_helpdesk.GlobalUserViews_helpdesk.GlobalViewsAggregations_Gl" FOREIGN KEY ("GlobalViewsAggregation_Id") REFERENCES "helpdesk"."GlobalViewsAggregations" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Views" ADD CONSTRAINT "FK_helpdesk.Views_helpdesk.UserCustomFilterings_UserCustomFilte" FOREIGN KEY ("UserCustomFiltering_Id") REFERENCES "helpdesk"."UserCustomFilterings" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ViewConditions" ADD CONSTRAINT "FK_helpdesk.ViewConditions_helpdesk.Views_View_Conditions_Id" FOREIGN KEY ("View_Conditions_Id") REFERENCES "helpdesk"."Views" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."UserCustomFilterings" ADD CONSTRAINT "FK_helpdesk.UserCustomFilterings_interoperability.Users_Id" FOREIGN KEY ("Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."HandlerEvents" ADD CONSTRAINT "FK_helpdesk.HandlerEvents_helpdesk.BusEvents_EventId" FOREIGN KEY ("EventId") REFERENCES "helpdesk"."BusEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_RecipientId" FOREIGN KEY ("RecipientId") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_AbsentUser_Id" FOREIGN KEY ("AbsentUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_OriginUser_Id" FOREIGN KEY ("OriginUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat" FOREIGN KEY ("AutomationActionRun_Id") REFERENCES "helpdesk"."AutomationActionRuns" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_DisabledOrNotA" FOREIGN KEY ("DisabledOrNotActivatedUser_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun" FOREIGN KEY ("AutomationRun_Id") REFERENCES "helpdesk"."AutomationRuns" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_OriginUser_I_2" FOREIGN KEY ("OriginUser_Id1") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_CommentAuthor_" FOREIGN KEY ("CommentAuthor_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_Assignee_Id" FOREIGN KEY ("Assignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_Creator_Id" FOREIGN KEY ("Creator_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_Requester_Id" FOREIGN KEY ("Requester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_NewAssignee_Id" FOREIGN KEY ("NewAssignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_OldAssignee_Id" FOREIGN KEY ("OldAssignee_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.TicketEvents_TicketEvent_Id" FOREIGN KEY ("TicketEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_NewRequester_I" FOREIGN KEY ("NewRequester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_OldRequester_I" FOREIGN KEY ("OldRequester_Id") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_interoperability.Users_OriginUser_I_3" FOREIGN KEY ("OriginUser_Id2") REFERENCES "interoperability"."Users" ("Id");
ALTER TABLE "helpdesk"."Notifications" ADD CONSTRAINT "FK_helpdesk.Notifications_helpdesk.Tickets_WatchedTicket_Id" FOREIGN KEY ("WatchedTicket_Id") REFERENCES "helpdesk"."Tickets" ("Id");
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.DepartmentDepartmentTicketAssignmentConditions_help" FOREIGN KEY ("DepartmentTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."DepartmentDepartmentTicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.DepartmentDepartmentTicketAssignmentConditions_inte" FOREIGN KEY ("Department_Id") REFERENCES "interoperability"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGro" FOREIGN KEY ("RequesterUserGroupsTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequesterUserGroupsTicketAssignmentConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.RequesterUserGroupsTicketAssignmentConditionUserG_2" FOREIGN KEY ("UserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.ArticleCategoriesVisibleForGroups_helpdesk.Categori" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."ArticleCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.ArticleCategoriesVisibleForGroups_interoperability." FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.TicketCategoriesVisibleForGroups_helpdesk.Categorie" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoriesVisibleForGroups" ADD CONSTRAINT "FK_helpdesk.TicketCategoriesVisibleForGroups_interoperability.U" FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.CategoryCategoryTicketAssignmentConditions_helpdesk" FOREIGN KEY ("CategoryTicketAssignmentCondition_Id") REFERENCES "helpdesk"."TicketAssignmentConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoryCategoryTicketAssignmentConditions" ADD CONSTRAINT "FK_helpdesk.CategoryCategoryTicketAssignmentConditions_helpde_2" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ADD CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_helpdes" FOREIGN KEY ("TicketCategoryVisibilityCondition_Id") REFERENCES "helpdesk"."TicketVisibilityConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryVisibilityConditionCategories" ADD CONSTRAINT "FK_helpdesk.TicketCategoryVisibilityConditionCategories_helpd_2" FOREIGN KEY ("Category_Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups_h" FOREIGN KEY ("TicketRequesterGroupVisibilityCondition_Id") REFERENCES "helpdesk"."TicketVisibilityConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupVisibilityConditionUserGroups" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupVisibilityConditionUserGroups_2" FOREIGN KEY ("UserGroup_Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_helpdesk.RoomEvents_MessageEvent_" FOREIGN KEY ("MessageEvent_Id") REFERENCES "helpdesk"."RoomEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."MessageEventUsers" ADD CONSTRAINT "FK_helpdesk.MessageEventUsers_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionArticles" ADD CONSTRAINT "FK_helpdesk.AutomationActionArticles_helpdesk.AutomationActions" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionArticles" ADD CONSTRAINT "FK_helpdesk.AutomationActionArticles_helpdesk.Articles_Article_" FOREIGN KEY ("Article_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionFiles" ADD CONSTRAINT "FK_helpdesk.AutomationActionFiles_helpdesk.AutomationActions_Au" FOREIGN KEY ("AutomationAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AutomationActionFiles" ADD CONSTRAINT "FK_helpdesk.AutomationActionFiles_helpdesk.Files_File_Id" FOREIGN KEY ("File_Id") REFERENCES "helpdesk"."Files" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AddTicketWatcherActionUsers" ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.AutomationActi" FOREIGN KEY ("AddTicketWatcherAction_Id") REFERENCES "helpdesk"."AutomationActions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AddTicketWatcherActionUsers" ADD CONSTRAINT "FK_helpdesk.AddTicketWatcherActionUsers_interoperability.Users_" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCommentAddedEventArticles" ADD CONSTRAINT "FK_helpdesk.TicketCommentAddedEventArticles_helpdesk.TicketEven" FOREIGN KEY ("TicketCommentAddedEvent_Id") REFERENCES "helpdesk"."TicketEvents" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCommentAddedEventArticles" ADD CONSTRAINT "FK_helpdesk.TicketCommentAddedEventArticles_helpdesk.Articles_A" FOREIGN KEY ("Article_Id") REFERENCES "helpdesk"."Articles" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.MetricCondit" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeGroupsMetricCondition_interoperability.User" FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_helpdesk.MetricConditions_M" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."AssigneeMetricCondition" ADD CONSTRAINT "FK_helpdesk.AssigneeMetricCondition_interoperability.Users_User" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoriesMetricCondition" ADD CONSTRAINT "FK_helpdesk.CategoriesMetricCondition_helpdesk.MetricConditions" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."CategoriesMetricCondition" ADD CONSTRAINT "FK_helpdesk.CategoriesMetricCondition_helpdesk.Categories_Categ" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrioritiesMetricCondition" ADD CONSTRAINT "FK_helpdesk.PrioritiesMetricCondition_helpdesk.MetricConditions" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."PrioritiesMetricCondition" ADD CONSTRAINT "FK_helpdesk.PrioritiesMetricCondition_helpdesk.Priorities_Prior" FOREIGN KEY ("Priorities.Id") REFERENCES "helpdesk"."Priorities" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.MetricCondi" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorGroupsMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorGroupsMetricCondition_interoperability.Use" FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorMetricCondition_helpdesk.MetricConditions_" FOREIGN KEY ("MetricConditions.Id") REFERENCES "helpdesk"."MetricConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RequestorMetricCondition" ADD CONSTRAINT "FK_helpdesk.RequestorMetricCondition_interoperability.Users_Use" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketWatchers" ADD CONSTRAINT "FK_helpdesk.TicketWatchers_helpdesk.Tickets_Ticket_Id" FOREIGN KEY ("Ticket_Id") REFERENCES "helpdesk"."Tickets" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketWatchers" ADD CONSTRAINT "FK_helpdesk.TicketWatchers_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomUsers" ADD CONSTRAINT "FK_helpdesk.RoomUsers_helpdesk.Rooms_Room_Id" FOREIGN KEY ("Room_Id") REFERENCES "helpdesk"."Rooms" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomUsers" ADD CONSTRAINT "FK_helpdesk.RoomUsers_interoperability.Users_User_Id" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomConversationStatusUsers" ADD CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_helpdesk.ConversationSt" FOREIGN KEY ("RoomConversationStatus_Id") REFERENCES "helpdesk"."ConversationStatus" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."RoomConversationStatusUsers" ADD CONSTRAINT "FK_helpdesk.RoomConversationStatusUsers_interoperability.Users_" FOREIGN KEY ("User_Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketApproverViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketApproverViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketApproverViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketApproverViewCondition_interoperability.Users_" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.ViewCondi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssigneeGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssigneeGroupViewCondition_interoperability.U" FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentsViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentsViewCondition_helpdesk.ViewConditi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketAssignmentsViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketAssignmentsViewCondition_interoperability.Use" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketCategoryViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketCategoryViewCondition_helpdesk.Categories_Cat" FOREIGN KEY ("Categories.Id") REFERENCES "helpdesk"."Categories" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.ViewConditions" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketPriorityViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketPriorityViewCondition_helpdesk.Priorities_Pri" FOREIGN KEY ("Priorities.Id") REFERENCES "helpdesk"."Priorities" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceDepartmentViewCondition_helpdesk" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRelatedDeviceDepartmentViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceDepartmentViewCondition_interope" FOREIGN KEY ("Department.Id") REFERENCES "interoperability"."Departments" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.ViewCondi" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRelatedDeviceViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRelatedDeviceViewCondition_interoperability.D" FOREIGN KEY ("Devices.Id") REFERENCES "interoperability"."Devices" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.ViewCond" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterGroupViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterGroupViewCondition_interoperability." FOREIGN KEY ("UserGroups.Id") REFERENCES "interoperability"."UserGroups" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_helpdesk.ViewCondition" FOREIGN KEY ("ViewConditions.Id") REFERENCES "helpdesk"."ViewConditions" ("Id") ON DELETE CASCADE;
ALTER TABLE "helpdesk"."TicketRequesterViewCondition" ADD CONSTRAINT "FK_helpdesk.TicketRequesterViewCondition_interoperability.Users" FOREIGN KEY ("Users.Id") REFERENCES "interoperability"."Users" ("Id") ON DELETE CASCADE;
CREATE TABLE "helpdesk"."__MigrationHistory" ("MigrationId" varchar(150) NOT NULL, "ContextKey" varchar(300) NOT NULL, "Model" bytea NOT NULL, "ProductVersion" varchar(32) NOT NULL, CONSTRAINT "PK_helpdesk.__MigrationHistory" PRIMARY KEY ("MigrationId", "ContextKey"));
CREATE UNIQUE INDEX "CustomFields_IX_Name" ON "helpdesk"."CustomFields" ("Name") WHERE "IsDeleted" = false;
CREATE COLLATION "helpdesk"."Pl" (LOCALE='Polish_Poland');
CREATE COLLATION "helpdesk"."Es" (LOCALE='Spanish_Spain');
CREATE COLLATION "helpdesk"."De" (LOCALE='German_Germany');
CREATE COLLATION "helpdesk"."En" (LOCALE='English_United States');
CREATE COLLATION "helpdesk"."Bg" (LOCALE='Bulgarian_Bulgaria');
CREATE COLLATION "helpdesk"."Lt" (LOCALE='Lithuanian_Lithuania');
CREATE COLLATION "helpdesk"."Pt" (LOCALE='Portuguese_Brazil');
CREATE OR REPLACE FUNCTION helpdesk."NormalizeText"(input text)
    RETURNS text AS
$BODY$
BEGIN
    RETURN  lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ' '::text, 'g'::text));
END;
$BODY$
    LANGUAGE plpgsql IMMUTABLE
    COST 100;
CREATE INDEX "Tickets_IX_Subject_Normalized" ON helpdesk."Tickets" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Subject")));
CREATE INDEX "Tickets_IX_Subject_Normalized_Trgm" ON helpdesk."Tickets" USING gin (helpdesk."NormalizeText"("Subject") gin_trgm_ops);
CREATE INDEX "Tickets_IX_Description_Normalized" ON helpdesk."Tickets" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Description")));
CREATE INDEX "Tickets_IX_Description_Normalized_Trgm" ON helpdesk."Tickets" USING gin (helpdesk."NormalizeText"("Description") gin_trgm_ops);
CREATE INDEX "Articles_IX_Content_Normalized" ON helpdesk."Articles" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content")));
CREATE INDEX "Articles_IX_Content_Normalized_Trgm" ON helpdesk."Articles" USING gin (helpdesk."NormalizeText"("Content") gin_trgm_ops);
CREATE INDEX "Articles_IX_Title_Normalized" ON helpdesk."Articles" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Title")));
CREATE INDEX "Articles_IX_Title_Normalized_Trgm" ON helpdesk."Articles" USING gin (helpdesk."NormalizeText"("Title") gin_trgm_ops);
CREATE INDEX "PrivateMessages_IX_Content_Normalized" ON helpdesk."PrivateMessages" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content"))) WHERE "Discriminator"::text = 'ConversationMessage'::text;
CREATE INDEX "PrivateMessages_IX_Content_Normalized_Trgm" ON helpdesk."PrivateMessages" USING gin (helpdesk."NormalizeText"("Content") gin_trgm_ops) WHERE "Discriminator"::text = 'ConversationMessage'::text;
CREATE INDEX "RoomEvents_IX_Content_Normalized" ON helpdesk."RoomEvents" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Content"))) WHERE "Discriminator"::text = 'MessageEvent'::text;
CREATE INDEX "RoomEvents_IX_Content_Normalized_Trgm" ON helpdesk."RoomEvents" USING gin (helpdesk."NormalizeText"("Content") gin_trgm_ops) WHERE "Discriminator"::text = 'MessageEvent'::text;
CREATE INDEX "Files_IX_Name_Normalized" ON helpdesk."Files" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("Name")));
CREATE INDEX "Files_IX_Name_Normalized_Trgm" ON helpdesk."Files" USING gin (helpdesk."NormalizeText"("Name") gin_trgm_ops);
CREATE INDEX "TicketEvents_IX_Content_Normalized" ON helpdesk."TicketEvents" USING gin (to_tsvector('simple'::regconfig, helpdesk."NormalizeText"("TicketCommentAddedEvent_Content")));
CREATE INDEX "TicketEvents_IX_Content_Normalized_Trgm" ON helpdesk."TicketEvents" USING gin (helpdesk."NormalizeText"("TicketCommentAddedEvent_Content") gin_trgm_ops);
-- The nVision stand-in's SQL (stubs/nVisionServer) may hold it as a plain table for the Web API.
DO $$ BEGIN IF EXISTS (SELECT 1 FROM pg_tables WHERE schemaname = 'helpdesk' AND tablename = 'OngoingAbsences') THEN DROP TABLE helpdesk."OngoingAbsences"; END IF; END $$;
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
-- AddedTicketVisibilitySettings' seed: the default ticket visibility (Specified, Or) that new agents' settings copy.
INSERT INTO "helpdesk"."TicketVisibilitySettings" ("Id", "Mode", "Quantifier", "Discriminator", "User_Id") VALUES (uuid_generate_v4(), 1, 1, 'DefaultTicketVisibilitySettings', NULL);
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
('201602040815301_ChatRooms', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4'),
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
('202609031448417_FullTextSearchFix', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4');

-- The ApprovalPathPositionId migration (202612201200000): the ticket approval path positions get a
-- key of their own ("Id"), so that moving or removing an approver can change the others' "Order";
-- each ticket still holds an order once, checked at the commit.
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" DROP CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions";
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD "Id" serial NOT NULL;
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "PK_helpdesk.TicketApprovalPathPositions" PRIMARY KEY ("Id");
ALTER TABLE "helpdesk"."TicketApprovalPathPositions" ADD CONSTRAINT "TicketApprovalPathPositions_IX_TicketId_Order" UNIQUE ("TicketId", "Order") DEFERRABLE INITIALLY DEFERRED;
INSERT INTO "helpdesk"."__MigrationHistory" ("MigrationId", "ContextKey", "Model", "ProductVersion") VALUES
('202612201200000_ApprovalPathPositionId', 'Tallarel.Helpdesk.DataContext.RdbmsDataContext', @Model, '6.4.4');
