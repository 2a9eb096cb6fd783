/*
 * Implements IWriteModelContext with methods that do nothing. Every Insert and Update call
 * discards the entity it receives, the two sequence fixes have no effect, and IsDatabaseEmpty
 * always answers true. Passing it as the write model context lets the reading and mapping steps
 * run while nothing is persisted.
 */
namespace Tallarel.Helpdesk.InitialMigration.DataAccess
{
    public class BlankWriteModelContext : IWriteModelContext
    {
        public void FixArticleSequence()
        {
            
        }

        public void FixTicketSequence()
        {
            
        }

        /// <summary>
        /// Empty body: the article is neither stored nor modified, and the same holds for every
        /// other Insert method and for UpdateArticleCover.
        /// </summary>
        public void InsertArticle(WriteModel.Article article)
        {
            
        }

        public void InsertAutomation(WriteModel.Automation automation)
        {
            
        }

        public void InsertCategory(WriteModel.Category category)
        {
            
        }
        public void InsertChatFavoriteContact(WriteModel.ChatFavoriteContact favoriteUser)
        {

        }
        public void InsertChatPrivateMessage(WriteModel.ChatPrivateMessage message)
        {

        }
        public void InsertDepartment(WriteModel.Department department)
        {
            
        }

        public void InsertFile(WriteModel.File file)
        {
            
        }

        public void InsertImageFile(WriteModel.File file)
        {
            
        }

        public void InsertMessageStamp(WriteModel.EmailStamp emailStamp)
        {
            
        }

        public void InsertPriority(WriteModel.Priority priority)
        {
            
        }

        public void InsertThumbnail(WriteModel.Thumbnail thumbnail)
        {
            
        }

        public void InsertTicket(WriteModel.Ticket ticket)
        {
            
        }

        public void InsertTicketAssignment(WriteModel.TicketAssignment ticketAssignment)
        {
            
        }

        public void InsertTicketAssignmentCategory(WriteModel.TicketAssignmentCategory ticketAssignmentCategory)
        {
            
        }

        public void InsertTicketAssignmentDepartment(WriteModel.TicketAssignmentDepartment ticketAssignmentDepartment)
        {
            
        }

        public void InsertTicketEvent(WriteModel.TicketEvent ticketEvent)
        {
            
        }

        public void InsertUser(WriteModel.User user)
        {
            
        }

        /// <summary>
        /// Returns true unconditionally, so any check for an already populated target passes
        /// against this context.
        /// </summary>
        public bool IsDatabaseEmpty()
        {
            return true;
        }

        public void UpdateArticleCover(WriteModel.Article article)
        {
            
        }

    }
}
