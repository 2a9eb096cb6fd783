using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AssignGlobalViewsToAgents : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AssignGlobalViewsToAgents));

        string IMigrationMetadata.Id
        {
            get { return "201808070617401_AssignGlobalViewsToAgents"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private const string AssignGlobalViewsToAgentSqlScriptUp =
@"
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
        FROM helpdesk.""Users""
        WHERE NOT ""Deleted"" AND ""UserRole""=1
		LOOP
			--- get globalview aggregations 
			FOR _GlobalViewAggregationRecord IN 
			SELECT * FROM helpdesk.""GlobalViewsAggregations""  
			LOOP 
				---- clone View Entry
				SELECT ""View_Id"" FROM helpdesk.""GlobalUserViews"" WHERE ""GlobalViewsAggregation_Id"" = _GlobalViewAggregationRecord.""Id"" LIMIT 1 INTO _view_Id;			
				IF _view_Id IS NOT NULL THEN	
                    SELECT uuid_generate_v4() INTO _new_ViewId; 
				
                    SELECT 
					      COALESCE(MAX(o)+1,0) 
					
					FROM 
					(
						SELECT ""Order"" As o FROM helpdesk.""GlobalUserViews"" guv
						LEFT JOIN helpdesk.""Views"" v ON v.""Id"" = guv.""View_Id"" 
					    WHERE ""User_Id"" = _UserRecord.""Id"" and v.""Id"" is not null
					    UNION 
					    SELECT ""Order"" from helpdesk.""Views"" 
					    WHERE ""UserCustomFiltering_Id"" = _UserRecord.""Id""
				    ) views INTO _order;
					    
				
				    INSERT INTO helpdesk.""Views""(
					    ""Id"", ""ViewType"", ""Name"", ""Order"", ""Show"", ""UserCustomFiltering_Id"")
					    SELECT _new_ViewId, ""ViewType"", ""Name"", _order, ""Show"", ""UserCustomFiltering_Id""
					    FROM helpdesk.""Views"" WHERE ""Id"" = _view_Id;
				    ---- clone ViewConditions entries
				    INSERT INTO helpdesk.""ViewConditions""(
					        ""Id"", ""TicketAssigneeViewCondition_Operator"", ""TicketCategoryViewCondition_Operator"", 
					        ""TicketCreationDateViewCondition_Operator"", ""TicketCreationDateViewCondition_Argument"", 
					        ""TicketDisplayIdViewCondition_Operator"", ""TicketDisplayIdViewCondition_Argument"", 
					        ""TicketLastUpdateViewCondition_Operator"", ""TicketLastUpdateViewCondition_Argument"", 
					        ""TicketPriorityViewCondition_Operator"", ""TicketRelatedDeviceViewCondition_Operator"", 
					        ""TicketRequesterViewCondition_Operator"", ""TicketStatusViewCondition_Operator"", 
					        ""TicketSubjectViewCondition_Operator"", ""TicketSubjectViewCondition_CommaSeparatedStrings"", 
					        ""Discriminator"", ""View_Conditions_Id"", ""TicketStatusViewCondition_StatusAsString"", 
					        ""TicketCreationWithinRangeViewCondition_Operator"", ""TicketCreationWithinRangeViewCondition_Argument"", 
					        ""TicketLastUpdateWithinRangeViewCondition_Operator"", ""TicketLastUpdateWithinRangeViewCondition_Argument"", 
					        ""TicketAssigneeGroupViewCondition_Operator"", ""TicketRequesterGroupViewCondition_Operator"")
				    SELECT  uuid_generate_v4(), ""TicketAssigneeViewCondition_Operator"", ""TicketCategoryViewCondition_Operator"", 
					           ""TicketCreationDateViewCondition_Operator"", ""TicketCreationDateViewCondition_Argument"", 
					           ""TicketDisplayIdViewCondition_Operator"", ""TicketDisplayIdViewCondition_Argument"", 
					           ""TicketLastUpdateViewCondition_Operator"", ""TicketLastUpdateViewCondition_Argument"", 
					           ""TicketPriorityViewCondition_Operator"", ""TicketRelatedDeviceViewCondition_Operator"", 
					           ""TicketRequesterViewCondition_Operator"", ""TicketStatusViewCondition_Operator"", 
					           ""TicketSubjectViewCondition_Operator"", ""TicketSubjectViewCondition_CommaSeparatedStrings"", 
					           ""Discriminator"", _new_ViewId, ""TicketStatusViewCondition_StatusAsString"", 
					           ""TicketCreationWithinRangeViewCondition_Operator"", ""TicketCreationWithinRangeViewCondition_Argument"", 
					           ""TicketLastUpdateWithinRangeViewCondition_Operator"", ""TicketLastUpdateWithinRangeViewCondition_Argument"", 
					           ""TicketAssigneeGroupViewCondition_Operator"", ""TicketRequesterGroupViewCondition_Operator""
				    FROM helpdesk.""ViewConditions"" WHERE ""View_Conditions_Id"" = _view_Id; 
				    ---- assign crated view to agent 
				    INSERT INTO helpdesk.""GlobalUserViews""(
					    ""Id"", ""User_Id"", ""View_Id"", ""GlobalViewsAggregation_Id"")
					    VALUES (uuid_generate_v4() , _UserRecord.""Id"", _new_ViewId, _GlobalViewAggregationRecord.""Id"" );
                END IF;								                                        
		END LOOP;
	END LOOP;	
END$$
";

        private const string AssignGlobalViewsToAgentSqlScriptDown =
@"DELETE FROM helpdesk.""ViewConditions"" WHERE ""View_Conditions_Id""  IN (
	SELECT ""View_Id"" FROM helpdesk.""GlobalUserViews"" WHERE ""User_Id"" IN 
	(
		SELECT ""Id"" FROM helpdesk.""Users"" WHERE NOT ""Deleted"" AND ""UserRole""=1 
	)
) ; 

WITH ""ViewIds"" AS (
	DELETE FROM helpdesk.""GlobalUserViews"" WHERE ""User_Id"" IN 
	(
		SELECT ""Id"" FROM helpdesk.""Users"" WHERE NOT ""Deleted"" AND ""UserRole""=1 
	) RETURNING ""View_Id""
	)

DELETE FROM helpdesk.""Views"" 
USING ""ViewIds"" 
WHERE ""Id""=""ViewIds"".""View_Id"";";

        public override void Up()
        {
            Sql(AssignGlobalViewsToAgentSqlScriptUp);
        }
        
        public override void Down()
        {
            Sql(AssignGlobalViewsToAgentSqlScriptDown);
        }
    }
}
