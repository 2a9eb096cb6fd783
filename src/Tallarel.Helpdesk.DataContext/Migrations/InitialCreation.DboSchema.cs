namespace Tallarel.Helpdesk.DataContext.Migrations;

using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

[System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
public sealed partial class InitialCreation : DbMigration, IMigrationMetadata
{
    private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreation));

    public override void Up()
    {
        CreateTable("dbo.Article", c => new
            {
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                AdditionalInfo = c.String(),
                Data = c.Binary(),
                Tags = c.String(),
                Subject = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
                LastModifiedBy = c.Guid(),
                CategoryId = c.Guid(),
                UserId = c.Guid(),
            })
            .PrimaryKey(t => t.GlobalId);

        CreateTable("dbo.ArticleFile", c => new
            {
                ArticleId = c.Guid(nullable: false),
                Index = c.Int(nullable: false, defaultValue: 0),
                Size = c.Int(nullable: false, defaultValue: 0),
                Content = c.Binary(),
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
            })
            .PrimaryKey(t => t.GlobalId);
        
        CreateTable("dbo.Automation", c => new
            {
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                TicketOriginId = c.Int(nullable: false, defaultValue: 0),
                AutomationName = c.String(),
                AutomationDescription = c.String(),
                AutomationTriggers = c.String(),
                NumberOfExecutions = c.Int(nullable: false, defaultValue: 0),
                AutomationEnabled = c.Boolean(nullable: false, defaultValue: false),
                HasFilteringFromSelect = c.Boolean(nullable: false, defaultValue: false),
                CreatedInSDK = c.Boolean(nullable: false, defaultValue: false),
            })
            .PrimaryKey(t => t.GlobalId);
        
        CreateTable("dbo.AutomationLog", c => new
            {
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                ExecutionDateTime = c.DateTime(nullable: false),
                AutomationId = c.Guid(nullable: false),
                TicketOriginId = c.Int(nullable: false, defaultValue: 0),
                ResultCode = c.Int(),
                TicketId = c.Guid(),
                UserId = c.Guid(),
            })
            .PrimaryKey(t => t.GlobalId);
        
        CreateTable("dbo.AutomationLogDetail", c => new
            {
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                ActionName = c.String(),
                Message = c.String(),
                WasSuccessfull = c.Boolean(nullable: false, defaultValue: false),
                ExecutionDateTime = c.DateTime(nullable: false),
                AutomationActionIndex = c.Int(nullable: false, defaultValue: 0),
                RetryCount = c.Int(nullable: false, defaultValue: 0),
            })
            .PrimaryKey(t => t.GlobalId);

        CreateTable("dbo.AutomationTemplate", c => new
            {
                GlobalId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                Description = c.String(),
                Conditions = c.String(),
                Actions = c.String(),
                Triggers = c.String(),
                Filters = c.String(),
                Settings = c.String(),
                CategoryId = c.Guid(),
                PriorityId = c.Guid(),
                Tags = c.String(),
                TicketOriginId = c.Int(),
                UserId = c.Guid(),
                TemplateName = c.String(nullable: false, maxLength: 128, defaultValue: string.Empty),
            })
            .PrimaryKey(t => t.GlobalId);

        Sql(@"
CREATE OR REPLACE FUNCTION""GetCategoriesDeepTree""(categoryId uuid)
RETURNS table
(
	""GlobalId"" uuid	
)
AS $$ 
	WITH RECURSIVE CategoriesTree as (
		SELECT ""GlobalId""
		FROM ""Category"" AS tree
		WHERE ""GlobalId"" = categoryId
		UNION
		SELECT ""Category"".""GlobalId""
		FROM ""Category"", CategoriesTree
		WHERE ""Category"".""ParentId"" = CategoriesTree.""GlobalId"")
	SELECT * FROM CategoriesTree;

$$ LANGUAGE SQL
            ");
    }
    
    public override void Down()
    {
        DropTable("dbo.AutomationTemplate");
        DropTable("dbo.AutomationLogDetail");
        DropTable("dbo.AutomationLog");
        DropTable("dbo.Automation");
        DropTable("dbo.ArticleFile");
        DropTable("dbo.Article");
    }

    string IMigrationMetadata.Id => "202603241000000_InitialCreation";

    string IMigrationMetadata.Source => null;

    string IMigrationMetadata.Target => Resources.GetString("Target");
}
