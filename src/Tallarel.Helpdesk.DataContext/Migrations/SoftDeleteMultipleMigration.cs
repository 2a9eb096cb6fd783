using System;
using System.Data.Entity.Migrations.Infrastructure;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class SoftDeleteMultipleMigration : System.Data.Entity.Migrations.DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(SoftDeleteMultipleMigration));

        /// <inheritdoc />
        public override void Up()
        {
            MigrateUpColumnOptimizationsOnTicketEvents();
            MigrateUpRefactoringLastConversations();
            MigrateUpDevicesAndDepartments();
            MigrateUpRefactoringTicketRelatedDevice();
            MigrateUpUserObjectOnTicketEvents();
            MigrateUpArticles();
            MigrateUpTickets();
            MigrateUpCategorySoftDelete();
            MigrateUpPrioritySoftDelete();
            MigrateUpAutomationsDeleteFlag();
            MigrateUpAutomations();
            MigrateUpChat();
            MigrateUpRefactorCategoriesAndPriorities();
            MigrateUpLabelSoftDelete();
            MigrateUpTicketAssignmentSoftDelete();
            MigrateUpViewConditions();
        }

        /// <inheritdoc />
        public override void Down()
        {
            throw new NotSupportedException("SoftDelete migrate down is not supported");
        }

        #region IMigrationMetadata Members

        string IMigrationMetadata.Id => "201608231041520_SoftDeleteMultipleMigration";

        string IMigrationMetadata.Source => null;

        string IMigrationMetadata.Target => Resources.GetString("Target");

        #endregion

        private void MigrateUpTickets()
        {
            AddColumn("helpdesk.Tickets", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("helpdesk.Files", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));

            CreateIndex("helpdesk.Tickets", "Deleted");
            CreateIndex("helpdesk.Files", "Deleted");
        }

        private void MigrateUpArticles()
        {
            DropForeignKey("helpdesk.CommentArticleLinks", "CommentId");
            DropForeignKey("helpdesk.CommentArticleLinks", "ArticleId");

            RenameColumn("helpdesk.CommentArticleLinks", "ArticleId", "Article_Id");
            RenameColumn("helpdesk.CommentArticleLinks", "CommentId", "TicketCommentAddedEvent_Id");

            DropColumn("helpdesk.CommentArticleLinks", "ArticleDisplayId");
            DropColumn("helpdesk.CommentArticleLinks", "ArticleTitle");

            Sql("ALTER TABLE \"helpdesk\".\"CommentArticleLinks\" RENAME TO \"TicketCommentAddedEventArticles\"");

            AddColumn("helpdesk.Articles", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            CreateIndex("helpdesk.Articles", "Deleted", name: "IX_DELETED");
        }

        private void MigrateUpAutomationsDeleteFlag()
        {
            AddColumn("helpdesk.Automations", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("helpdesk.AutomationActions", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            CreateIndex("helpdesk.Automations", "Deleted", name: "IX_DELETED");
        }

        private void MigrateUpAutomations()
        {
            // Create missing automations and automation actions and replace references to missing ones.
            Sql(@"
                DO $$
                DECLARE
                  ticket_events CURSOR FOR
                    SELECT 
                        te.""Id"", 
                        te.""_automationRunId"" AS ""AutomationRunId"", 
                        ar.""AutomationId"" AS ""AutomationId"",
                        te.""TicketAutomationActionFailed_ActionId"" AS ""ActionId"",
                        te.""TicketAutomationActionFailed_ActionType"" AS ""ActionType"",
                        te.""TicketAutomationActionFailed_AutomationSubject"" AS ""Subject""
                    FROM ""helpdesk"".""TicketEvents"" te 
                    LEFT JOIN ""helpdesk"".""AutomationRuns"" ar ON te.""_automationRunId"" = ar.""Id""
                    WHERE 
                    te.""_automationRunId"" IS NOT NULL 
                    AND te.""TicketAutomationActionFailed_ActionId"" IS NOT NULL 
                    AND te.""TicketAutomationActionFailed_ActionId"" NOT IN (SELECT ""Id"" FROM ""helpdesk"".""AutomationActions"");
                   action_id UUID;
                   automation_id UUID;
                   priority_id UUID;
                   category_id UUID;
                   device_id INTEGER;
                BEGIN

                  priority_id := uuid_in(md5(random()::text || now()::text)::cstring);
                  category_id := uuid_in(md5(random()::text || now()::text || priority_id)::cstring);

                  EXECUTE 'INSERT INTO ""helpdesk"".""Priorities""(""Id"", ""Name"", ""Deleted"") VALUES($1, $1, TRUE)' USING priority_id;
                  EXECUTE 'INSERT INTO ""helpdesk"".""Categories""(""Id"", ""Name"", ""Deleted"") VALUES($1, $1, TRUE)' USING category_id;
                  EXECUTE 'INSERT INTO ""helpdesk"".""Devices""(""Id"", ""Deleted"") VALUES(-1, true)';

                  FOR s IN ticket_events LOOP
                    action_id := uuid_in(md5(random()::text || now()::text)::cstring);
                    automation_id := uuid_in(md5(random()::text || now()::text || action_id)::cstring);

                    IF s.""AutomationId"" IS NULL THEN
                      EXECUTE 'INSERT INTO ""helpdesk"".""Automations""(""Id"", ""CreationDate"", ""Subject"", ""Description"", ""IsActive"", ""Deleted"") VALUES ($1, NOW(), $2, $2, false, true)' USING automation_id, s.""Subject"";
                      EXECUTE 'UPDATE ""helpdesk"".""AutomationRuns"" SET ""AutomationId"" = $1 WHERE ""Id"" = $2' USING automation_id, s.""AutomationRunId"";
                    ELSE
                      automation_id := s.""AutomationId"";
                    END IF;

                    EXECUTE 'INSERT INTO ""helpdesk"".""AutomationActions""(""Id"", ""Subject"", ""Automation_Id"", ""type"", ""Deleted"", ""PriorityId"", ""CategoryId"", ""RelatedDevice_Id"", ""TicketStatus"") VALUES($1, $4, $2, $3, true, $5, $6, -1, 0)' USING action_id, automation_id, s.""ActionType"", s.""Subject"", priority_id, category_id;
                    EXECUTE 'UPDATE ""helpdesk"".""TicketEvents"" SET ""TicketAutomationActionFailed_ActionId"" = $1 WHERE ""Id"" = $2' USING action_id, s.""Id"";
                  END LOOP;
                END $$;
            ");

            // create missing automations for old runs where subject change was not logged
            Sql(@"
                DO $$
                DECLARE
                  automation_runs CURSOR FOR
                   SELECT ar.""Id"", coalesce(ar.""AutomationSubject"", '[Missed subject]') as ""Subject"" FROM ""helpdesk"".""AutomationRuns"" ar
                   LEFT JOIN ""helpdesk"".""TicketEvents"" te ON te.""_automationRunId"" = ar.""Id""
                   WHERE ar.""AutomationId"" IS NULL;
                   automation_id UUID;
                BEGIN
                  FOR ar IN automation_runs LOOP
                    automation_id := uuid_in(md5(random()::text || now()::text)::cstring);

                    EXECUTE 'INSERT INTO ""helpdesk"".""Automations""(""Id"", ""CreationDate"", ""Subject"", ""Description"", ""IsActive"", ""Deleted"") VALUES ($1, NOW(), $2, $2, false, true)' USING automation_id, ar.""Subject"";
                    EXECUTE 'UPDATE ""helpdesk"".""AutomationRuns"" SET ""AutomationId"" = $1 WHERE ""Id"" = $2' USING automation_id, ar.""Id"";
                  END LOOP;
                END $$;
            ");

            AddMissingEntities("CategoryChangedCondition_Argument", "Categories");
            AddMissingEntities("CategoryCondition_Argument", "Categories");
            AddMissingEntities("PriorityChangedCondition_Argument", "Priorities");
            AddMissingEntities("PriorityCondition_Argument", "Priorities");
            AddMissingEntities("RelatedDeviceChangedCondition_Argument", "Devices");
            AddMissingEntities("RelatedDeviceCondition_Argument", "Devices");
            AddMissingEntities("RelatedDeviceDepartmentCondition_Argument", "Departments");
            AddMissingEntities("RequesterChangedCondition_Argument", "Users", "FullName");
            AddMissingEntities("RequesterCondition_Argument", "Users", "FullName");

            RenameColumn("helpdesk.AutomationConditions", "Automation_Id", "Automation_Conditions_Id");
            RenameColumn("helpdesk.AutomationActions", "CategoryId", "Category_Id");
            RenameColumn("helpdesk.AutomationActions", "PriorityId", "Priority_Id");
            RenameColumn("helpdesk.AutomationConditions", "CategoryChangedCondition_Argument", "CategoryChangedCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "CategoryCondition_Argument", "CategoryCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "PriorityChangedCondition_Argument", "PriorityChangedCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "PriorityCondition_Argument", "PriorityCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "RelatedDeviceChangedCondition_Argument", "RelatedDeviceChangedCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "RelatedDeviceCondition_Argument", "RelatedDeviceCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "RelatedDeviceDepartmentCondition_Argument", "RelatedDeviceDepartmentCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "RequesterChangedCondition_Argument", "RequesterChangedCondition_Argument_Id");
            RenameColumn("helpdesk.AutomationConditions", "RequesterCondition_Argument", "RequesterCondition_Argument_Id");

            CreateIndex("helpdesk.AutomationActions", "Category_Id");
            CreateIndex("helpdesk.AutomationActions", "Priority_Id");
            CreateIndex("helpdesk.AutomationConditions", "CategoryChangedCondition_Argument_Id", name: "IX_Argument_Id");
            CreateIndex("helpdesk.AutomationConditions", "CategoryCondition_Argument_Id", name: "IX_Argument_Id1");
            CreateIndex("helpdesk.AutomationConditions", "PriorityChangedCondition_Argument_Id", name: "IX_Argument_Id2");
            CreateIndex("helpdesk.AutomationConditions", "PriorityCondition_Argument_Id", name: "IX_Argument_Id3");
            CreateIndex("helpdesk.AutomationConditions", "RelatedDeviceChangedCondition_Argument_Id", name: "IX_Argument_Id4");
            CreateIndex("helpdesk.AutomationConditions", "RelatedDeviceCondition_Argument_Id", name: "IX_Argument_Id5");
            CreateIndex("helpdesk.AutomationConditions", "RelatedDeviceDepartmentCondition_Argument_Id", name: "IX_Argument_Id6");
            CreateIndex("helpdesk.AutomationConditions", "RequesterChangedCondition_Argument_Id", name: "IX_Argument_Id7");
            CreateIndex("helpdesk.AutomationConditions", "RequesterCondition_Argument_Id", name: "IX_Argument_Id8");
            AddForeignKey("helpdesk.AutomationConditions", "CategoryChangedCondition_Argument_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "CategoryCondition_Argument_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "PriorityChangedCondition_Argument_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "PriorityCondition_Argument_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "RelatedDeviceChangedCondition_Argument_Id", "helpdesk.Devices", "Id", name: "FK_RelatedDeviceChangedCondition_Argument_Id");
            AddForeignKey("helpdesk.AutomationConditions", "RelatedDeviceCondition_Argument_Id", "helpdesk.Devices", "Id", name: "FK_RelatedDeviceCondition_Argument_Id");
            AddForeignKey("helpdesk.AutomationConditions", "RelatedDeviceDepartmentCondition_Argument_Id", "helpdesk.Departments", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "RequesterChangedCondition_Argument_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.AutomationConditions", "RequesterCondition_Argument_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.AutomationActions", "Category_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.AutomationActions", "Priority_Id", "helpdesk.Priorities", "Id");

            RenameColumn("helpdesk.AutomationRuns", "AutomationId", "Automation_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketAutomationActionFailed_ActionId", "Action_Id");

            CreateIndex("helpdesk.AutomationRuns", "Automation_Id");
            CreateIndex("helpdesk.TicketEvents", "Action_Id");
            AddForeignKey("helpdesk.AutomationRuns", "Automation_Id", "helpdesk.Automations", "Id");
            AddForeignKey("helpdesk.TicketEvents", "Action_Id", "helpdesk.AutomationActions", "Id");

            DropColumn("helpdesk.AutomationRuns", "AutomationSubject");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationActionFailed_AutomationId");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationActionFailed_AutomationSubject");
            DropColumn("helpdesk.TicketEvents", "TicketAutomationActionFailed_ActionType");
        }

        private void AddMissingEntities(
            string automationConditionFKeyColumn,
            string referencedTable,
            string referenceNameColumn = "Name")
        {
            var addMissingCategories = $@"                
                INSERT INTO helpdesk.""{referencedTable}""(""Id"", ""{referenceNameColumn}"", ""Deleted"")
                SELECT 
                    DISTINCT ac.""{automationConditionFKeyColumn}"" AS deletedId,
                    'Deleted',
                    true
                FROM helpdesk.""AutomationConditions"" ac
                LEFT OUTER JOIN helpdesk.""{referencedTable}"" referenced ON referenced.""Id"" = ac.""{automationConditionFKeyColumn}""
                WHERE referenced.""Id"" IS NULL AND ac.""{automationConditionFKeyColumn}"" IS NOT NULL;";

            this.Sql(addMissingCategories);
        }

        private void MigrateUpCategorySoftDelete()
        {
            AddColumn("helpdesk.Categories", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            Sql(CreateCategoriesDeletedBeforeSoftDelete("TicketCategoryChangedEvent_OldCategoryId", "TicketCategoryChangedEvent_OldCategoryName"));
            Sql(CreateCategoriesDeletedBeforeSoftDelete("TicketCategoryChangedEvent_NewCategoryId", "TicketCategoryChangedEvent_NewCategoryName"));

            RenameColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldCategoryId", "OldCategory_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewCategoryId", "NewCategory_Id");

            CreateIndex("helpdesk.TicketEvents", "NewCategory_Id");
            CreateIndex("helpdesk.TicketEvents", "OldCategory_Id");
            AddForeignKey("helpdesk.TicketEvents", "NewCategory_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldCategory_Id", "helpdesk.Categories", "Id");

            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewCategoryName");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelId");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_NewLabelName");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldCategoryName");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelId");
            DropColumn("helpdesk.TicketEvents", "TicketCategoryChangedEvent_OldLabelName");
        }

        string CreateCategoriesDeletedBeforeSoftDelete(
            string ticketEventsCategoryIdColumnName, 
            string ticketEventsCategoryNameColumnName
        )
        {
            return $@"
                    INSERT INTO helpdesk.""Categories""(""Id"", ""Name"", ""Deleted"")
                    SELECT ""Id"", ""Name"", true
                    FROM (
                        SELECT 	te.""{ticketEventsCategoryIdColumnName}"" AS ""Id"",
                            te.""{ticketEventsCategoryNameColumnName}"" AS ""Name"",
                            row_number() OVER (PARTITION BY te.""{ticketEventsCategoryIdColumnName}"" ORDER BY te.""CreationDate"" DESC, te.""Id"") as order
                        FROM helpdesk.""TicketEvents"" AS te
                        LEFT OUTER JOIN helpdesk.""Categories"" AS c 
                            ON te.""{ticketEventsCategoryIdColumnName}"" = c.""Id""
                        WHERE c IS NULL 
                            AND te.""{ticketEventsCategoryIdColumnName}"" IS NOT NULL
                    ) AS missing_categories
                    WHERE missing_categories.order = 1;";
        }

        private void MigrateUpChat()
        {
            AddColumn("helpdesk.Rooms", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
        }

        private void MigrateUpColumnOptimizationsOnTicketEvents()
        {
            // RENAMINGS

            RenameColumn("helpdesk.TicketEvents", "UserId", "User_Id");
        }

        private void MigrateUpDevicesAndDepartments()
        {
            // Changing columns and tables
            DropForeignKey("helpdesk.TicketAssignmentDepartments", "Department_Id", "helpdesk.Departments");

            DropIndex("helpdesk.TicketAssignmentDepartments", new[] { "Department_Id" });

            DropPrimaryKey("helpdesk.Departments");
            DropPrimaryKey("helpdesk.TicketAssignmentDepartments");

            // from character varying to integer
            Sql(@"ALTER TABLE ""helpdesk"".""AutomationActions"" ALTER COLUMN ""RelatedDeviceId"" TYPE integer USING (CASE WHEN trim(""RelatedDeviceId"")~E'^\\d+$' THEN trim(""RelatedDeviceId"")::integer ELSE NULL END)");
            Sql(@"
            UPDATE ""helpdesk"".""AutomationConditions"" SET ""RelatedDeviceDepartmentCondition_Argument"" = NULL WHERE ""Id"" IN (
             SELECT ""Id"" FROM (
                SELECT 
                  ""Id"",
                  CASE WHEN ""RelatedDeviceDepartmentCondition_Argument""~E'^\\d+$' THEN ""RelatedDeviceDepartmentCondition_Argument""::integer ELSE -1 END AS arg
                FROM ""helpdesk"".""AutomationConditions"" WHERE ""RelatedDeviceDepartmentCondition_Argument"" IS NOT NULL) c
                WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""AutomationConditions"" ALTER COLUMN ""RelatedDeviceDepartmentCondition_Argument"" TYPE integer USING (trim(""RelatedDeviceDepartmentCondition_Argument"")::integer)");
            Sql(@"
            UPDATE ""helpdesk"".""AutomationConditions"" SET ""RelatedDeviceChangedCondition_Argument"" = NULL WHERE ""Id"" IN (
                SELECT ""Id"" FROM (
                    SELECT 
                      ""Id"",
                      CASE WHEN ""RelatedDeviceChangedCondition_Argument""~E'^\\d+$' THEN ""RelatedDeviceChangedCondition_Argument""::integer ELSE -1 END AS arg
                    FROM ""helpdesk"".""AutomationConditions"" WHERE ""RelatedDeviceChangedCondition_Argument"" IS NOT NULL) c
                    WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""AutomationConditions"" ALTER COLUMN ""RelatedDeviceChangedCondition_Argument"" TYPE integer USING (trim(""RelatedDeviceChangedCondition_Argument"")::integer)");
            Sql(@"
            UPDATE ""helpdesk"".""AutomationConditions"" SET ""RelatedDeviceCondition_Argument"" = NULL WHERE ""Id"" IN (
                SELECT ""Id"" FROM (
                    SELECT 
                      ""Id"",
                      CASE WHEN ""RelatedDeviceCondition_Argument""~E'^\\d+$' THEN ""RelatedDeviceCondition_Argument""::integer ELSE -1 END AS arg
                    FROM ""helpdesk"".""AutomationConditions"" WHERE ""RelatedDeviceCondition_Argument"" IS NOT NULL) c
                    WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""AutomationConditions"" ALTER COLUMN ""RelatedDeviceCondition_Argument"" TYPE integer USING (trim(""RelatedDeviceCondition_Argument"")::integer)");
            Sql(@"
            UPDATE ""helpdesk"".""TicketEvents"" SET ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"" = NULL WHERE ""Id"" IN (
                SELECT ""Id"" FROM (
                    SELECT 
                      ""Id"",
                      CASE WHEN ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId""~E'^\\d+$' THEN ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId""::integer ELSE -1 END AS arg
                    FROM ""helpdesk"".""TicketEvents"" WHERE ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"" IS NOT NULL) c
                    WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketEvents"" ALTER COLUMN ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"" TYPE integer USING (trim(""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"")::integer)");
            Sql(@"
            UPDATE ""helpdesk"".""TicketEvents"" SET ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"" = NULL WHERE ""Id"" IN (
                SELECT ""Id"" FROM (
                    SELECT 
                      ""Id"",
                      CASE WHEN ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId""~E'^\\d+$' THEN ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId""::integer ELSE -1 END AS arg
                    FROM ""helpdesk"".""TicketEvents"" WHERE ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"" IS NOT NULL) c
                    WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketEvents"" ALTER COLUMN ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"" TYPE integer USING (trim(""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"")::integer)");
            Sql(@"
            UPDATE ""helpdesk"".""Tickets"" SET ""RelatedDeviceId"" = NULL WHERE ""Id"" IN (
                SELECT ""Id"" FROM (
                    SELECT 
                      ""Id"",
                      CASE WHEN ""RelatedDeviceId""~E'^\\d+$' THEN ""RelatedDeviceId""::integer ELSE -1 END AS arg
                    FROM ""helpdesk"".""Tickets"" WHERE ""RelatedDeviceId"" IS NOT NULL) c
                    WHERE c.arg = -1
            )");
            Sql(@"ALTER TABLE ""helpdesk"".""Tickets"" ALTER COLUMN ""RelatedDeviceId"" TYPE integer USING (trim(""RelatedDeviceId"")::integer)");

            Sql(@"ALTER TABLE ""helpdesk"".""Departments"" ALTER COLUMN ""Id"" DROP DEFAULT");
            Sql(@"ALTER TABLE ""helpdesk"".""Departments"" ALTER COLUMN ""Id"" SET NOT NULL");
            Sql(@"ALTER TABLE ""helpdesk"".""Departments"" ALTER COLUMN ""Id"" TYPE integer USING (trim(""Id"")::integer)");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketAssignmentDepartments"" ALTER COLUMN ""Department_Id"" DROP DEFAULT");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketAssignmentDepartments"" ALTER COLUMN ""Department_Id"" SET NOT NULL");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketAssignmentDepartments"" ALTER COLUMN ""Department_Id"" TYPE integer USING (trim(""Department_Id"")::integer)");

            AddPrimaryKey("helpdesk.Departments", "Id");
            AddPrimaryKey("helpdesk.TicketAssignmentDepartments", new[] { "TicketAssignment_Id", "Department_Id" });

            CreateIndex("helpdesk.TicketAssignmentDepartments", "Department_Id");
            AddForeignKey("helpdesk.TicketAssignmentDepartments", "Department_Id", "helpdesk.Departments", "Id", cascadeDelete: true);

            CreateTable(
                "helpdesk.Devices",
                c => new
                {
                    Id = c.Int(nullable: false, defaultValue: 0),
                    Name = c.String(),
                    Deleted = c.Boolean(nullable: false, defaultValue: false),
                    Guid = c.Guid(),
                    Virtual = c.Boolean(nullable: false, defaultValue: false),
                    Department_Id = c.Int(),
                })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Departments", t => t.Department_Id)
                .Index(t => t.Department_Id);

            AddColumn("helpdesk.Departments", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));

            // fixing TicketRelatedDeviceViewCondition_Argument
            Sql(@"ALTER TABLE ""helpdesk"".""ViewConditions"" ALTER COLUMN ""TicketRelatedDeviceViewCondition_Argument"" TYPE integer USING (CASE WHEN trim(""TicketRelatedDeviceViewCondition_Argument"")~E'^\\d+$' THEN trim(""TicketRelatedDeviceViewCondition_Argument"")::integer ELSE NULL END)");

            // create referenced devices
            Sql(@"
            DO $$
            DECLARE devices CURSOR FOR
                SELECT ""RelatedDeviceId"" as id FROM ""helpdesk"".""AutomationActions"" WHERE ""RelatedDeviceId"" IS NOT NULL
                UNION
                SELECT ""RelatedDeviceId"" as id FROM ""helpdesk"".""Tickets"" WHERE ""RelatedDeviceId"" IS NOT NULL
                UNION
                SELECT ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"" as id FROM ""helpdesk"".""TicketEvents"" WHERE ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"" IS NOT NULL
                UNION
                SELECT ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"" as id FROM ""helpdesk"".""TicketEvents"" WHERE ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"" IS NOT NULL
                UNION
                SELECT ""RelatedDeviceChangedCondition_Argument"" as id FROM ""helpdesk"".""AutomationConditions"" WHERE ""RelatedDeviceChangedCondition_Argument"" IS NOT NULL
                UNION
                SELECT ""TicketRelatedDeviceViewCondition_Argument"" FROM ""helpdesk"".""ViewConditions"" WHERE ""TicketRelatedDeviceViewCondition_Argument"" IS NOT NULL
                UNION
                SELECT ""RelatedDeviceCondition_Argument"" as id FROM ""helpdesk"".""AutomationConditions"" WHERE ""RelatedDeviceCondition_Argument"" IS NOT NULL;
            BEGIN
              FOR s IN devices LOOP
                EXECUTE 'INSERT INTO ""helpdesk"".""Devices""(""Id"") VALUES($1)' USING s.id::integer;
              END LOOP;
            END $$;
            ");
        }

        void MigrateUpLabelSoftDelete()
        {
            AddColumn("helpdesk.Labels", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
        }

        private void MigrateUpPrioritySoftDelete()
        {
            AddColumn("helpdesk.Priorities", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            Sql(CreatePrioritiesDeletedBeforeSoftDelete("TicketPriorityChangedEvent_OldPriorityId", "TicketPriorityChangedEvent_OldPriorityName"));
            Sql(CreatePrioritiesDeletedBeforeSoftDelete("TicketPriorityChangedEvent_NewPriorityId", "TicketPriorityChangedEvent_NewPriorityName"));

            RenameColumn("helpdesk.TicketEvents", "TicketPriorityChangedEvent_NewPriorityId", "NewPriority_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketPriorityChangedEvent_OldPriorityId", "OldPriority_Id");

            CreateIndex("helpdesk.TicketEvents", "NewPriority_Id");
            CreateIndex("helpdesk.TicketEvents", "OldPriority_Id");
            AddForeignKey("helpdesk.TicketEvents", "NewPriority_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldPriority_Id", "helpdesk.Priorities", "Id");

            DropColumn("helpdesk.TicketEvents", "TicketPriorityChangedEvent_NewPriorityName");
            DropColumn("helpdesk.TicketEvents", "TicketPriorityChangedEvent_OldPriorityName");
        }

        string CreatePrioritiesDeletedBeforeSoftDelete(string ticketEventsPriorityIdColumnName, string ticketEventsPriorityNameColumnName)
        {
            return $@"
                    INSERT INTO helpdesk.""Priorities""(""Id"", ""Name"", ""Deleted"")
                    SELECT ""Id"", ""Name"", true
                    FROM (
                        SELECT 	te.""{ticketEventsPriorityIdColumnName}"" AS ""Id"",
                            te.""{ticketEventsPriorityNameColumnName}"" AS ""Name"",
                            row_number() OVER (PARTITION BY te.""{ticketEventsPriorityIdColumnName}"" ORDER BY te.""CreationDate"" DESC, te.""Id"") as order
                        FROM helpdesk.""TicketEvents"" AS te
                        LEFT OUTER JOIN helpdesk.""Priorities"" AS c 
                            ON te.""{ticketEventsPriorityIdColumnName}"" = c.""Id""
                        WHERE c IS NULL 
                            AND te.""{ticketEventsPriorityIdColumnName}"" IS NOT NULL
                    ) AS missing_priorities
                    WHERE missing_priorities.order = 1;";
        }

        public void MigrateUpRefactorCategoriesAndPriorities()
        {
            // fix filters to remove inconsistencies
            Sql(@"
                DELETE FROM helpdesk.""Filters"" AS del
                USING (
                    SELECT flt.""Id""
                    FROM helpdesk.""Filters"" AS flt
                    LEFT OUTER JOIN helpdesk.""Users"" AS usr 
                        ON usr.""Id"" = flt.""AssigneeFilter_AssigneeId""
                    WHERE flt.""Discriminator"" = 'AssigneeFilter' AND usr.""Id"" IS NULL OR usr.""Deleted""
                ) AS redundant
                WHERE del.""Id"" = redundant.""Id"";");

            Sql(@"
                DELETE FROM helpdesk.""Filters"" AS del
                USING (
                    SELECT flt.""Id""
                    FROM helpdesk.""Filters"" AS flt
                    LEFT OUTER JOIN helpdesk.""Categories"" AS cat
                        ON cat.""Id"" = flt.""CategoryFilter_CategoryId""
                    WHERE flt.""Discriminator"" = 'CategoryIdWithAllCategoriesFilter' AND cat.""Id"" IS NULL
                ) AS redundant
                WHERE del.""Id"" = redundant.""Id"";");

            Sql(@"
                DELETE FROM helpdesk.""Filters"" AS del
                USING (
                    SELECT flt.""Id""
                    FROM helpdesk.""Filters"" AS flt
                    LEFT OUTER JOIN helpdesk.""Priorities"" AS pri
                        ON pri.""Id"" = flt.""PriorityFilter_PriorityId""
                    WHERE flt.""Discriminator"" = 'PriorityFilter' AND pri.""Id"" IS NULL
                ) AS redundant
                WHERE del.""Id"" = redundant.""Id"";");

            // adding foreign key on filters
            RenameColumn("helpdesk.Filters", "AssigneeFilter_AssigneeId", "Assignee_Id");
            RenameColumn("helpdesk.Filters", "CategoryFilter_CategoryId", "Category_Id");
            RenameColumn("helpdesk.Filters", "PriorityFilter_PriorityId", "Priority_Id");

            CreateIndex("helpdesk.Filters", "Assignee_Id");
            CreateIndex("helpdesk.Filters", "Category_Id");
            CreateIndex("helpdesk.Filters", "Priority_Id");

            AddForeignKey("helpdesk.Filters", "Assignee_Id", "helpdesk.Users", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.Filters", "Priority_Id", "helpdesk.Priorities", "Id", cascadeDelete: true);
        }

        private void MigrateUpRefactoringLastConversations()
        {
            CreateTable(
                "helpdesk.RoomConversationStatusUsers",
                c => new
                {
                    RoomConversationStatus_Id = c.Guid(nullable: false, defaultValue: System.Guid.Empty),
                    User_Id = c.Int(nullable: false, defaultValue: 0)
                })
                .PrimaryKey(t => new { t.RoomConversationStatus_Id, t.User_Id })
                .ForeignKey("helpdesk.ConversationStatus", t => t.RoomConversationStatus_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .Index(t => t.RoomConversationStatus_Id)
                .Index(t => t.User_Id);

            DropColumn("helpdesk.ConversationStatus", "MembersSerialized");
            Sql(@"
            DO $$
            DECLARE
              conversations CURSOR FOR SELECT cs.""Id"", u.""User_Id"" FROM ""helpdesk"".""ConversationStatus"" cs 
                                        JOIN ""helpdesk"".""RoomUsers"" u ON u.""Room_Id"" = cs.""Room_Id""
                                        WHERE cs.""Room_Id"" IS NOT NULL;
            BEGIN
              FOR c IN conversations LOOP
                EXECUTE 'INSERT INTO ""helpdesk"".""RoomConversationStatusUsers""(""RoomConversationStatus_Id"", ""User_Id"") VALUES($1, $2)' USING c.""Id"", c.""User_Id"";
              END LOOP;
            END $$;
            ");
        }

        private void MigrateUpRefactoringTicketRelatedDevice()
        {
            // RENAMINGS

            RenameColumn("helpdesk.AutomationActions", "RelatedDeviceId", "RelatedDevice_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketRelatedDeviceChangedEvent_NewRelatedDeviceId", "NewRelatedDevice_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketRelatedDeviceChangedEvent_OldRelatedDeviceId", "OldRelatedDevice_Id");
            RenameColumn("helpdesk.Tickets", "RelatedDeviceId", "RelatedDevice_Id");

            CreateIndex("helpdesk.AutomationActions", "RelatedDevice_Id");
            CreateIndex("helpdesk.TicketEvents", "NewRelatedDevice_Id");
            CreateIndex("helpdesk.TicketEvents", "OldRelatedDevice_Id");
            CreateIndex("helpdesk.Tickets", "RelatedDevice_Id");

            AddForeignKey("helpdesk.AutomationActions", "RelatedDevice_Id", "helpdesk.Devices", "Id");
            AddForeignKey("helpdesk.Tickets", "RelatedDevice_Id", "helpdesk.Devices", "Id");
            AddForeignKey("helpdesk.TicketEvents", "NewRelatedDevice_Id", "helpdesk.Devices", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldRelatedDevice_Id", "helpdesk.Devices", "Id");

            DropColumn("helpdesk.TicketEvents", "TicketRelatedDeviceChangedEvent_NewRelatedDeviceName");
            DropColumn("helpdesk.TicketEvents", "TicketRelatedDeviceChangedEvent_OldRelatedDeviceName");
        }

        void MigrateUpTicketAssignmentSoftDelete()
        {
            // add deleted column and create missing ticket assignments
            AddColumn("helpdesk.TicketAssignments", "Deleted", c => c.Boolean(nullable: false, defaultValue: false));
            Sql(@"INSERT INTO helpdesk.""TicketAssignments""(""Id"", ""CreationDate"", ""IsActive"", ""Deleted"", ""User_Id"")
                SELECT ass.""MissingTicketAssignmentId"", NOW(), false, true, (SELECT ""Id"" from helpdesk.""Users"" order by ""Id"" limit 1)
                FROM (
                    SELECT DISTINCT te.""_ticketAssignmentId"" as ""MissingTicketAssignmentId"" FROM helpdesk.""TicketEvents"" AS te
                    LEFT OUTER JOIN helpdesk.""TicketAssignments"" AS ta ON ta.""Id"" = te.""_ticketAssignmentId""
                    WHERE ta.""Id"" IS NULL AND te.""_ticketAssignmentId"" IS NOT NULL
                    ) AS ass");

            RenameColumn("helpdesk.TicketEvents", "_ticketAssignmentId", "TicketAssignment_Id");
            CreateIndex("helpdesk.TicketEvents", "TicketAssignment_Id");
            AddForeignKey("helpdesk.TicketEvents", "TicketAssignment_Id", "helpdesk.TicketAssignments", "Id");
        }

        private void MigrateUpUserObjectOnTicketEvents()
        {
            // RENAMINGS

            RenameColumn("helpdesk.TicketEvents", "TicketAssigneeChangedEvent_NewAssigneeId", "NewAssignee_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketAssigneeChangedEvent_OldAssigneeId", "OldAssignee_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketRequesterChangedEvent_NewRequesterId", "NewRequester_Id");
            RenameColumn("helpdesk.TicketEvents", "TicketRequesterChangedEvent_OldRequesterId", "OldRequester_Id");

            CreateIndex("helpdesk.TicketEvents", "NewAssignee_Id");
            CreateIndex("helpdesk.TicketEvents", "OldAssignee_Id");
            CreateIndex("helpdesk.TicketEvents", "NewRequester_Id");
            CreateIndex("helpdesk.TicketEvents", "OldRequester_Id");

            AddForeignKey("helpdesk.TicketEvents", "NewAssignee_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldAssignee_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketEvents", "NewRequester_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketEvents", "OldRequester_Id", "helpdesk.Users", "Id");

            DropColumn("helpdesk.TicketEvents", "TicketAssigneeChangedEvent_NewAssigneeFullName");
            DropColumn("helpdesk.TicketEvents", "TicketAssigneeChangedEvent_OldAssigneeFullName");
            DropColumn("helpdesk.TicketEvents", "TicketRequesterChangedEvent_NewRequesterFullName");
            DropColumn("helpdesk.TicketEvents", "TicketRequesterChangedEvent_OldRequesterFullName");
        }

        void MigrateUpViewConditions()
        {
            RenameColumn("helpdesk.ViewConditions", "View_Id", "View_Conditions_Id");

            RenameColumn("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument", "TicketAssigneeViewCondition_Argument_Id");
            RenameColumn("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument", "TicketCategoryViewCondition_Argument_Id");
            RenameColumn("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument", "TicketPriorityViewCondition_Argument_Id");
            RenameColumn("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument", "TicketRelatedDeviceViewCondition_Argument_Id");
            RenameColumn("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument", "TicketRequesterViewCondition_Argument_Id");

            CreateIndex("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", name: "IX_Argument_Id");
            CreateIndex("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", name: "IX_Argument_Id1");
            CreateIndex("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", name: "IX_Argument_Id2");
            CreateIndex("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", name: "IX_Argument_Id3");
            CreateIndex("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", name: "IX_Argument_Id4");

            AddForeignKey("helpdesk.ViewConditions", "TicketAssigneeViewCondition_Argument_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", "helpdesk.Devices", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", "helpdesk.Users", "Id");
        }
    }
}
