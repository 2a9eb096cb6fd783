// ReSharper disable StringLiteralTypo
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public sealed partial class InitialCreation : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// An Entity Framework 6 migration that gives the framework its identity and target model
        /// through the IMigrationMetadata members and defines Down, which removes the helpdesk
        /// schema's tables. Down runs in three phases: it drops every foreign key, then the
        /// indexes, then the tables. The ResourceManager reads the resources embedded under this
        /// type's full name in its assembly, and the Target property uses it to load the stored
        /// model.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreation));

        /// <summary>
        /// Entity Framework uses this identifier to order migrations and to record which ones have
        /// been applied in the database's migration history table.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201512151018119_InitialCreation"; }
        }

        /// <summary>
        /// Returning null supplies no source model to the migration framework.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        /// <summary>
        /// Reads the resource entry named "Target" through the ResourceManager;
        /// ResourceManager.GetString returns null if that key is missing.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <summary>
        /// Entity Framework creates migrations through a public parameterless constructor, so this
        /// one must stay accessible even though it is empty.
        /// </summary>
        public InitialCreation()
        {
        }
        /// <summary>
        /// Undoes the schema by removing constraints before the tables they link, so no DropTable
        /// fails because another table still refers to it.
        /// </summary>
        public override void Down()
        {
            // Every foreign key goes first, so the later DropTable calls need no particular order.
            // Articles.Cover_Id points to Files while Files.Article_Id points back to Articles;
            // dropping both keys here breaks that cycle.
            DropForeignKey("helpdesk.TicketAssignments", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketAssignmentDepartments", "Department_Id", "helpdesk.Departments");
            DropForeignKey("helpdesk.TicketAssignmentDepartments", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.TicketAssignmentCategories", "Category_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketAssignmentCategories", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.PrivateMessages", "Sender_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.PrivateMessages", "Receiver_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.MessageStamps", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.MessageStamps", "Comment_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.Tickets", "Requester_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Tickets", "Priority_Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.TicketEvents", "UserId", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketEvents", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.Tickets", "CreatorUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Tickets", "Category_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.Files", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.Tickets", "Assignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Files", "TicketCommentAddedEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.CommentArticleLinks", "CommentId", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.FavoriteContacts", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.FavoriteContacts", "FavoriteUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Conditions", "Automation_Id", "helpdesk.Automations");
            DropForeignKey("helpdesk.Actions", "Automation_Id", "helpdesk.Automations");
            DropForeignKey("helpdesk.Articles", "LastUpdateUser_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.Files", "Article_Id", "helpdesk.Articles");
            // This is the Articles-to-Files half of the cycle with Files.Article_Id. Once both are
            // gone, Files and Articles can be dropped independently.
            DropForeignKey("helpdesk.Articles", "Cover_Id", "helpdesk.Files");
            DropForeignKey("helpdesk.Thumbnails", "OriginalFile_Id", "helpdesk.Files");
            DropForeignKey("helpdesk.Articles", "Category_Id", "helpdesk.Categories");
            // A column array lets Entity Framework derive the index name from its naming
            // convention, for example IX_Department_Id for the Department_Id column.
            DropIndex("helpdesk.TicketAssignmentDepartments", new[] { "Department_Id" });
            DropIndex("helpdesk.TicketAssignmentDepartments", new[] { "TicketAssignment_Id" });
            DropIndex("helpdesk.TicketAssignmentCategories", new[] { "Category_Id" });
            DropIndex("helpdesk.TicketAssignmentCategories", new[] { "TicketAssignment_Id" });
            DropIndex("helpdesk.TicketAssignments", new[] { "User_Id" });
            DropIndex("helpdesk.PrivateMessages", new[] { "Sender_Id" });
            DropIndex("helpdesk.PrivateMessages", new[] { "Receiver_Id" });
            DropIndex("helpdesk.Tickets", new[] { "Requester_Id" });
            DropIndex("helpdesk.Tickets", new[] { "Priority_Id" });
            DropIndex("helpdesk.Tickets", new[] { "CreatorUser_Id" });
            DropIndex("helpdesk.Tickets", new[] { "Category_Id" });
            DropIndex("helpdesk.Tickets", new[] { "Assignee_Id" });
            DropIndex("helpdesk.CommentArticleLinks", new[] { "CommentId" });
            DropIndex("helpdesk.TicketEvents", new[] { "Ticket_Id" });
            DropIndex("helpdesk.TicketEvents", new[] { "UserId" });
            DropIndex("helpdesk.MessageStamps", new[] { "Ticket_Id" });
            DropIndex("helpdesk.MessageStamps", new[] { "Comment_Id" });
            // This index is dropped by its explicit name, IX_Handled, rather than by a column
            // list, so the name must match the one used when the index was created.
            DropIndex("helpdesk.HandlerEvents", "IX_Handled");
            DropIndex("helpdesk.FavoriteContacts", new[] { "User_Id" });
            DropIndex("helpdesk.FavoriteContacts", new[] { "FavoriteUser_Id" });
            // Dropped by the same explicit name, IX_Handled, as the HandlerEvents index above, but
            // on the BusEvents table.
            DropIndex("helpdesk.BusEvents", "IX_Handled");
            DropIndex("helpdesk.Conditions", new[] { "Automation_Id" });
            DropIndex("helpdesk.Actions", new[] { "Automation_Id" });
            DropIndex("helpdesk.Thumbnails", new[] { "OriginalFile_Id" });
            DropIndex("helpdesk.Files", new[] { "Ticket_Id" });
            DropIndex("helpdesk.Files", new[] { "TicketCommentAddedEvent_Id" });
            DropIndex("helpdesk.Files", new[] { "Article_Id" });
            DropIndex("helpdesk.Articles", new[] { "LastUpdateUser_Id" });
            DropIndex("helpdesk.Articles", new[] { "Cover_Id" });
            DropIndex("helpdesk.Articles", new[] { "Category_Id" });
            // Join tables such as TicketAssignmentDepartments go first, although the earlier
            // foreign-key drops already allow any table order.
            DropTable("helpdesk.TicketAssignmentDepartments");
            DropTable("helpdesk.TicketAssignmentCategories");
            DropTable("helpdesk.TicketAssignments");
            DropTable("helpdesk.PrivateMessages");
            DropTable("helpdesk.Priorities");
            DropTable("helpdesk.Tickets");
            DropTable("helpdesk.CommentArticleLinks");
            DropTable("helpdesk.TicketEvents");
            DropTable("helpdesk.MessageStamps");
            DropTable("helpdesk.HandlerEvents");
            DropTable("helpdesk.FavoriteContacts");
            DropTable("helpdesk.BusEvents");
            DropTable("helpdesk.Departments");
            DropTable("helpdesk.Conditions");
            DropTable("helpdesk.Actions");
            DropTable("helpdesk.Automations");
            DropTable("helpdesk.AutomationRuns");
            // Users is dropped only after Tickets, TicketEvents, PrivateMessages, FavoriteContacts
            // and TicketAssignments, which all held keys referring to it.
            DropTable("helpdesk.Users");
            DropTable("helpdesk.Thumbnails");
            DropTable("helpdesk.Files");
            DropTable("helpdesk.Categories");
            // Articles is the last table to go, after Files, Categories and Users that its columns
            // pointed to, once those foreign keys were removed above.
            DropTable("helpdesk.Articles");
        }
    }
}
