namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddTicketMetricEventOrigin : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        #region IMigrationMetadata

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201707050809588_AddTicketMetricEventOrigin"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddTicketMetricEventOrigin));

        #endregion
        
        public override void Up()
        {
            this.CreateTable(
                "helpdesk.TicketMetricEventOrigins",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000")),
                        Status = c.Int(nullable: false, defaultValue: 0),
                        HistoryType = c.Guid(),
                        HistoryEvent = c.Int(),
                        HistoryGroupId = c.Int(),
                        Title = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
                        FreeWorkDayFinished_Id = c.Guid(),
                        FreeWorkDayStarted_Id = c.Guid(),
                        NewAssignee_Id = c.Int(),
                        OldAssignee_Id = c.Int(),
                        NewCategory_Id = c.Guid(),
                        OldCategory_Id = c.Guid(),
                        Ticket_Id = c.Guid(),
                        NewPriority_Id = c.Guid(),
                        OldPriority_Id = c.Guid(),
                        NewRequestor_Id = c.Int(),
                        OldRequestor_Id = c.Int(),
                        UserAdded_Id = c.Int(),
                        UserGroupAdded_Id = c.Int(),
                        UserGroupRemoved_Id = c.Int(),
                        UserRemoved_Id = c.Int(),
                        WeekDayWorkHoursFinished_Id = c.Guid(),
                        WeekDayWorkHoursStarted_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.FreeWorkDays", t => t.FreeWorkDayFinished_Id, name: "FreeWorkDayFinished_FK")
                .ForeignKey("helpdesk.FreeWorkDays", t => t.FreeWorkDayStarted_Id, name: "FreeWorkDayStarted_FK")
                .ForeignKey("helpdesk.Users", t => t.NewAssignee_Id, name: "NewAssignee_FK")
                .ForeignKey("helpdesk.Users", t => t.OldAssignee_Id, name: "OldAssignee_FK")
                .ForeignKey("helpdesk.Categories", t => t.NewCategory_Id, name: "NewCategory_FK")
                .ForeignKey("helpdesk.Categories", t => t.OldCategory_Id, name: "OldCategory_FK")
                .ForeignKey("helpdesk.Tickets", t => t.Ticket_Id, name: "Ticket_FK")
                .ForeignKey("helpdesk.Priorities", t => t.NewPriority_Id, name: "NewPriority_FK")
                .ForeignKey("helpdesk.Priorities", t => t.OldPriority_Id, name: "OldPriority_FK")
                .ForeignKey("helpdesk.Users", t => t.NewRequestor_Id, name: "NewRequestor_FK")
                .ForeignKey("helpdesk.Users", t => t.OldRequestor_Id, name: "OldRequestor_FK")
                .ForeignKey("helpdesk.Users", t => t.UserAdded_Id, name: "UserAdded_FK")
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupAdded_Id, name: "UserGroupAdded_FK")
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroupRemoved_Id, name: "UserGroupRemoved_FK")
                .ForeignKey("helpdesk.Users", t => t.UserRemoved_Id, name: "UserRemoved_FK")
                .ForeignKey("helpdesk.WeekDayWorkHours", t => t.WeekDayWorkHoursFinished_Id, name: "WeekDayWorkHoursFinished_FK")
                .ForeignKey("helpdesk.WeekDayWorkHours", t => t.WeekDayWorkHoursStarted_Id, name: "WeekDayWorkHoursStarted_FK")
                .Index(t => t.FreeWorkDayFinished_Id)
                .Index(t => t.FreeWorkDayStarted_Id)
                .Index(t => t.NewAssignee_Id)
                .Index(t => t.OldAssignee_Id)
                .Index(t => t.NewCategory_Id)
                .Index(t => t.OldCategory_Id)
                .Index(t => t.Ticket_Id)
                .Index(t => t.NewPriority_Id)
                .Index(t => t.OldPriority_Id)
                .Index(t => t.NewRequestor_Id)
                .Index(t => t.OldRequestor_Id)
                .Index(t => t.UserAdded_Id)
                .Index(t => t.UserGroupAdded_Id)
                .Index(t => t.UserGroupRemoved_Id)
                .Index(t => t.UserRemoved_Id)
                .Index(t => t.WeekDayWorkHoursFinished_Id)
                .Index(t => t.WeekDayWorkHoursStarted_Id);
            
            this.AddColumn("helpdesk.TicketMetricEvents", "EventOrigin_Id", c => c.Guid());
            this.CreateIndex("helpdesk.TicketMetricEvents", "EventOrigin_Id");
            this.AddForeignKey("helpdesk.TicketMetricEvents", "EventOrigin_Id", "helpdesk.TicketMetricEventOrigins", "Id");
            
        }
        
        public override void Down()
        {
            this.DropForeignKey("helpdesk.TicketMetricEvents", "EventOrigin_Id", "helpdesk.TicketMetricEventOrigins");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursStarted_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "WeekDayWorkHoursFinished_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserRemoved_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserGroupRemoved_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserGroupAdded_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "UserAdded_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldRequestor_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewRequestor_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldPriority_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewPriority_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "Ticket_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldAssignee_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewAssignee_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayStarted_FK");
            this.DropForeignKey("helpdesk.TicketMetricEventOrigins", "FreeWorkDayFinished_FK");
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "WeekDayWorkHoursStarted_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "WeekDayWorkHoursFinished_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "UserRemoved_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "UserGroupRemoved_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "UserGroupAdded_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "UserAdded_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldRequestor_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewRequestor_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldPriority_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewPriority_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "Ticket_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldCategory_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewCategory_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldAssignee_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewAssignee_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "FreeWorkDayStarted_Id" });
            this.DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "FreeWorkDayFinished_Id" });
            this.DropIndex("helpdesk.TicketMetricEvents", new[] { "EventOrigin_Id" });
            this.DropColumn("helpdesk.TicketMetricEvents", "EventOrigin_Id");
            this.DropTable("helpdesk.TicketMetricEventOrigins");
        }
    }
}
