#pragma warning disable 1591

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class SetCascadeToTicketEventForeignKeys : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropForeignKey("helpdesk.AutomationActionRuns", "AutomationAction_Id", "helpdesk.AutomationActions");
            DropForeignKey("helpdesk.AutomationActionRuns", "TicketEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketAutomationActionErrors", "TicketAutomationActionFailed_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEvents", "EventOrigin_Id", "helpdesk.TicketMetricEventOrigins");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayFinished_Id", "helpdesk.FreeWorkDays");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayStarted_Id", "helpdesk.FreeWorkDays");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "ToUserGroup_Id", "interoperability.UserGroups");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserAdded_Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "FromUserGroup_Id", "interoperability.UserGroups");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserRemoved_Id", "interoperability.Users");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursFinished_Id", "helpdesk.WeekDayWorkHours");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursStarted_Id", "helpdesk.WeekDayWorkHours");
            DropForeignKey("helpdesk.Notifications", "AutomationActionRun_Id", "helpdesk.AutomationActionRuns");
            DropForeignKey("helpdesk.Notifications", "AutomationRun_Id", "helpdesk.AutomationRuns");

            Sql(@"ALTER TABLE ""helpdesk"".""AutomationActionRuns"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id""");
            Sql(@"ALTER TABLE ""helpdesk"".""AutomationActionRuns"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketAutomationActionErrors"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEvents"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""FreeWorkDayFinished_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""FreeWorkDayStarted_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketAssigneeChangedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketCategoryChangedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketCommentAddedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketCreatedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketDeletedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketPriorityChangedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketRequesterChangedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""TicketStatusChangedEvent_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""UserGroupAdded_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""UserAdded_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""UserGroupRemoved_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""UserRemoved_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""WeekDayWorkHoursFinished_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""WeekDayWorkHoursStarted_FK""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat""");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketMetricEventOrigins"" DROP CONSTRAINT IF EXISTS ""FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun""");

            AddForeignKey("helpdesk.AutomationActionRuns", "AutomationAction_Id", "helpdesk.AutomationActions", "Id", true, "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id");
            AddForeignKey("helpdesk.AutomationActionRuns", "TicketEvent_Id", "helpdesk.TicketEvents", "Id", true, "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id");
            AddForeignKey("helpdesk.TicketAutomationActionErrors", "TicketAutomationActionFailed_Id", "helpdesk.TicketEvents", "Id", true, "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_");
            AddForeignKey("helpdesk.TicketMetricEvents", "EventOrigin_Id", "helpdesk.TicketMetricEventOrigins", "Id", true, "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayFinished_Id", "helpdesk.FreeWorkDays", "Id", true, "FreeWorkDayFinished_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayStarted_Id", "helpdesk.FreeWorkDays", "Id", true, "FreeWorkDayStarted_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketAssigneeChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketCategoryChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketCommentAddedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketCreatedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketDeletedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketPriorityChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketRequesterChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id", "helpdesk.TicketEvents", "Id", true, "TicketStatusChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "ToUserGroup_Id", "interoperability.UserGroups", "Id", true, "UserGroupAdded_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "UserAdded_Id", "interoperability.Users", "Id", true, "UserAdded_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FromUserGroup_Id", "interoperability.UserGroups", "Id", true, "UserGroupRemoved_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "UserRemoved_Id", "interoperability.Users", "Id", true, "UserRemoved_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursFinished_Id", "helpdesk.WeekDayWorkHours", "Id", true, "WeekDayWorkHoursFinished_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursStarted_Id", "helpdesk.WeekDayWorkHours", "Id", true, "WeekDayWorkHoursStarted_FK");
            AddForeignKey("helpdesk.Notifications", "AutomationActionRun_Id", "helpdesk.AutomationActionRuns", "Id", true, "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat");
            AddForeignKey("helpdesk.Notifications", "AutomationRun_Id", "helpdesk.AutomationRuns", "Id", true, "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Notifications", "FK_helpdesk.Notifications_helpdesk.AutomationRuns_AutomationRun");
            DropForeignKey("helpdesk.Notifications", "FK_helpdesk.Notifications_helpdesk.AutomationActionRuns_Automat");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursStarted_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursFinished_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserRemoved_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserGroupRemoved_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserAdded_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserGroupAdded_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayStarted_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayFinished_FK");
            DropForeignKey("helpdesk.TicketMetricEvents", "FK_helpdesk.TicketMetricEvents_helpdesk.TicketMetricEventOrigin");
            DropForeignKey("helpdesk.TicketAutomationActionErrors", "FK_helpdesk.TicketAutomationActionErrors_helpdesk.TicketEvents_");
            DropForeignKey("helpdesk.AutomationActionRuns", "FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id");
            DropForeignKey("helpdesk.AutomationActionRuns", "FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id");
            AddForeignKey("helpdesk.Notifications", "AutomationRun_Id", "helpdesk.AutomationRuns", "Id");
            AddForeignKey("helpdesk.Notifications", "AutomationActionRun_Id", "helpdesk.AutomationActionRuns", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursStarted_Id", "helpdesk.WeekDayWorkHours", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursFinished_Id", "helpdesk.WeekDayWorkHours", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "UserRemoved_Id", "interoperability.Users", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FromUserGroup_Id", "interoperability.UserGroups", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "UserAdded_Id", "interoperability.Users", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "ToUserGroup_Id", "interoperability.UserGroups", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketDeletedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayStarted_Id", "helpdesk.FreeWorkDays", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayFinished_Id", "helpdesk.FreeWorkDays", "Id");
            AddForeignKey("helpdesk.TicketMetricEvents", "EventOrigin_Id", "helpdesk.TicketMetricEventOrigins", "Id");
            AddForeignKey("helpdesk.TicketAutomationActionErrors", "TicketAutomationActionFailed_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.AutomationActionRuns", "TicketEvent_Id", "helpdesk.TicketEvents", "Id");
            AddForeignKey("helpdesk.AutomationActionRuns", "AutomationAction_Id", "helpdesk.AutomationActions", "Id");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202411291145276_SetCascadeToTicketEventForeignKeys"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources =
            new System.Resources.ResourceManager(typeof(
                SetCascadeToTicketEventForeignKeys));
    }
}
#pragma warning restore 1591
