namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class CustomField : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            // dev update fix, only applies if schema has been created
            Sql(@"
                DO $$ 
                BEGIN
                    IF EXISTS (SELECT 1 FROM pg_tables WHERE schemaname = 'helpdesk' AND tablename = 'TicketCustomFields') THEN
                        ALTER TABLE ""helpdesk"".""TicketEvents"" DROP COLUMN ""NewDescription"";
                        ALTER TABLE ""helpdesk"".""TicketEvents"" DROP COLUMN ""OldDescription"";
                        ALTER TABLE ""helpdesk"".""TicketEvents"" DROP COLUMN ""NewTicketCustomFieldValue"";
                        ALTER TABLE ""helpdesk"".""TicketEvents"" DROP COLUMN ""OldTicketCustomFieldValue"";
                        ALTER TABLE ""helpdesk"".""TicketEvents"" DROP COLUMN ""TicketCustomField_Id"";

                        ALTER TABLE ""helpdesk"".""CustomFieldForms"" DROP COLUMN ""DescriptionHidden"";

                        DROP TABLE ""helpdesk"".""CustomFieldFormItems"";
                        DROP TABLE ""helpdesk"".""TicketCustomFields"";
                        DROP TABLE ""helpdesk"".""CustomFields"";
                    END IF;
                END $$;
            ");

            CreateTable(
                "helpdesk.CustomFieldFormItems",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        CustomFieldFormId = c.Guid(nullable: false),
                        Order = c.Int(nullable: false),
                        Hidden = c.Boolean(nullable: false),
                        Weight = c.Int(nullable: false),
                        CustomFieldId = c.Guid(),
                        FormTag = c.String(),
                        Note = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.CustomFields", t => t.CustomFieldId)
                .ForeignKey("helpdesk.CustomFieldForms", t => t.CustomFieldFormId, cascadeDelete: true)
                .Index(t => t.CustomFieldFormId)
                .Index(t => t.CustomFieldId);
            
            CreateTable(
                "helpdesk.CustomFields",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Config = c.String(nullable: false),
                        Description = c.String(),
                        Weight = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        EmailAlertConditionType = c.Int(),
                        RequestedPropertyKey = c.String(),
                        EmailAlertOrganization = c.String(),
                        IsDeleted = c.Boolean(nullable: false),
                        CreationDate = c.DateTime(nullable: false),
                        LastUpdateDate = c.DateTime(nullable: false),
                        DisplayModeString = c.String(),
                        Name = c.String(nullable: false, maxLength: 128),
                        CreatorUser_Id = c.Int(),
                        LastUpdateUser_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.Users", t => t.CreatorUser_Id)
                .ForeignKey("interoperability.Users", t => t.LastUpdateUser_Id)
                .Index(t => t.CreatorUser_Id)
                .Index(t => t.LastUpdateUser_Id);

            CreateTable(
                "helpdesk.TicketCustomFields",
                c =>
                    new
                    {
                        Id = c.Guid(nullable: false),
                        Ticket_Id = c.Guid(nullable: false),
                        CustomField_Id = c.Guid(nullable: false),
                        TextValue = c.String(),
                        NumberIntValue = c.Int(),
                        NumberDecimalValue = c.Decimal(precision: 18, scale: 6),
                        BoolValue = c.Boolean(),
                        DateTimeValue = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.CustomFields", t => t.CustomField_Id)
                .ForeignKey("helpdesk.Tickets", t => t.Ticket_Id, cascadeDelete: true)
                .Index(t => new { t.Ticket_Id, t.CustomField_Id }, unique: true)
                .Index(t => t.CustomField_Id)
                .Index(t => t.TextValue)
                .Index(t => t.NumberIntValue)
                .Index(t => t.NumberDecimalValue)
                .Index(t => t.BoolValue)
                .Index(t => t.DateTimeValue);

            Sql(@"CREATE UNIQUE INDEX ""CustomFields_IX_Name"" ON helpdesk.""CustomFields"" USING btree (""Name"" COLLATE pg_catalog.""default"" ASC NULLS LAST) WHERE ""IsDeleted"" = False;");

            AddColumn("helpdesk.CustomFieldForms", "DescriptionHidden", c => c.Boolean(nullable: false, defaultValue: false));

            AddColumn("helpdesk.TicketEvents", "NewDescription", c => c.String());
            AddColumn("helpdesk.TicketEvents", "OldDescription", c => c.String());
            AddColumn("helpdesk.TicketEvents", "NewTicketCustomFieldValue", c => c.String());
            AddColumn("helpdesk.TicketEvents", "OldTicketCustomFieldValue", c => c.String());
            AddColumn("helpdesk.TicketEvents", "CustomField_Id", c => c.Guid());

            CreateIndex("helpdesk.TicketEvents", "CustomField_Id");
            AddForeignKey("helpdesk.TicketEvents", "CustomField_Id", "helpdesk.CustomFields", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.TicketCustomFields", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.TicketCustomFields", "CustomField_Id", "helpdesk.CustomFields");
            DropForeignKey("helpdesk.TicketEvents", "CustomField_Id", "helpdesk.CustomFields");
            DropForeignKey("helpdesk.CustomFieldFormItems", "CustomFieldFormId", "helpdesk.CustomFieldForms");
            DropForeignKey("helpdesk.CustomFieldFormItems", "CustomFieldId", "helpdesk.CustomFields");
            DropForeignKey("helpdesk.CustomFields", "LastUpdateUser_Id", "interoperability.Users");
            DropForeignKey("helpdesk.CustomFields", "CreatorUser_Id", "interoperability.Users");
            DropIndex("helpdesk.TicketCustomFields", new[] { "DateTimeValue" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "BoolValue" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "NumberDecimalValue" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "NumberIntValue" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "TextValue" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "CustomField_Id" });
            DropIndex("helpdesk.TicketCustomFields", new[] { "Ticket_Id", "CustomField_Id" });
            DropIndex("helpdesk.TicketEvents", new[] { "CustomField_Id" });
            DropIndex("helpdesk.CustomFields", new[] { "LastUpdateUser_Id" });
            DropIndex("helpdesk.CustomFields", new[] { "CreatorUser_Id" });
            DropIndex("helpdesk.CustomFields", new[] { "Name" });
            DropIndex("helpdesk.CustomFieldFormItems", new[] { "CustomFieldId" });
            DropIndex("helpdesk.CustomFieldFormItems", new[] { "CustomFieldFormId" });
            DropColumn("helpdesk.TicketEvents", "CustomField_Id");
            DropColumn("helpdesk.TicketEvents", "OldTicketCustomFieldValue");
            DropColumn("helpdesk.TicketEvents", "NewTicketCustomFieldValue");
            DropColumn("helpdesk.TicketEvents", "OldDescription");
            DropColumn("helpdesk.TicketEvents", "NewDescription");
            DropColumn("helpdesk.CustomFieldForms", "DescriptionHidden");
            DropTable("helpdesk.TicketCustomFields");
            DropTable("helpdesk.CustomFields");
            DropTable("helpdesk.CustomFieldFormItems");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id => "202504080913073_CustomField";

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source => null;

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target => Resources.GetString("Target");

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(CustomField));
    }
}
