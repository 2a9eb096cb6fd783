/*
 * Defines the write-side contract that the migration uses to fill the target store: an emptiness
 * check, two sequence repair calls, one insert call per kind of record, and a cover update for
 * articles. WriteModelMode decides which implementation WriteModelFacade hands out.
 */
namespace Tallarel.Helpdesk.InitialMigration.DataAccess
{
    using Tallarel.Helpdesk.InitialMigration.WriteModel;
    /// <summary>
    /// In WriteModelFacade, None yields the blank connection and context and Database yields
    /// Npgsql-backed ones; any other value makes both facade members throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public enum WriteModelMode
    {
        None,
        Database
    }

    public interface IWriteModelContext
    {
        bool IsDatabaseEmpty();
        void FixArticleSequence();
        void FixTicketSequence();
        void InsertArticle(Article article);
        void InsertAutomation(Automation automation);
        void InsertCategory(Category category);
        void InsertChatFavoriteContact(ChatFavoriteContact favoriteUser);
        void InsertChatPrivateMessage(ChatPrivateMessage message);
        void InsertDepartment(Department department);
        void InsertFile(File file);
        void InsertImageFile(File file);
        void InsertMessageStamp(EmailStamp emailStamp);
        void InsertPriority(Priority priority);
        void InsertThumbnail(Thumbnail thumbnail);
        void InsertTicket(Ticket ticket);
        void InsertTicketAssignment(TicketAssignment ticketAssignment);
        void InsertTicketAssignmentCategory(TicketAssignmentCategory ticketAssignmentCategory);
        void InsertTicketAssignmentDepartment(TicketAssignmentDepartment ticketAssignmentDepartment);
        void InsertTicketEvent(TicketEvent ticketEvent);
        void InsertUser(User user);
        void UpdateArticleCover(Article article);
    }
}
