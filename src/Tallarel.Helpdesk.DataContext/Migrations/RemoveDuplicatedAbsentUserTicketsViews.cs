/*
 * Deletes views of ViewType 5 that share both the filtering user and the assignee condition
 * argument with another such view. The work runs through two temporary tables, which are dropped
 * at the end. Downgrade restores nothing.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveDuplicatedAbsentUserTicketsViews : DbMigration
    {
        public override void Up()
        {
            // Collects one row per view and assignee condition, pairing the user who owns the
            // view's custom filtering with the condition's argument.
            Sql(@"
                SELECT v.""Id"" AS view_id, ucf.""User_Id"" AS replacement_user_id, vc.""TicketAssigneeViewCondition_Argument_Id"" AS absent_user_id INTO TEMPORARY TABLE absent_user_tickets_views
                FROM helpdesk.""Views"" AS v
                INNER JOIN helpdesk.""UserCustomFilterings"" AS ucf ON v.""UserCustomFiltering_Id"" = ucf.""Id""
                INNER JOIN helpdesk.""ViewConditions"" AS vc ON v.""Id"" = vc.""View_Conditions_Id""
                WHERE 
                  v.""ViewType"" = 5 AND
                  vc.""Discriminator"" = 'TicketAssigneeViewCondition';");

            // A view is picked whenever some other view has the same pair of users, so it may
            // appear here more than once.
            Sql(@"
                SELECT a1.view_id INTO TEMPORARY TABLE duplicated_absent_user_tickets_views
                FROM absent_user_tickets_views AS a1
                INNER JOIN absent_user_tickets_views AS a2 ON a1.view_id <> a2.view_id AND a1.replacement_user_id = a2.replacement_user_id AND a1.absent_user_id = a2.absent_user_id;");

            // Every view in a matching group is deleted. For example, if two views share a pair,
            // both of them go.
            Sql(@"
                DELETE FROM helpdesk.""Views"" AS v WHERE v.""Id"" IN (SELECT view_id FROM duplicated_absent_user_tickets_views);
                ");

            // Dropping the tables lets the steps run again in the same session, where SELECT INTO
            // would fail on an existing table.
            Sql(@"
                DROP TABLE duplicated_absent_user_tickets_views, absent_user_tickets_views;
                ");
        }
        
        public override void Down()
        {
        }
    }
}
