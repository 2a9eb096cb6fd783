/*
 * Defines search over articles, attachments, chat messages, ticket comments and tickets, with
 * every result shaped as an ISearchResult<T> page. Most services pair a free-text query search
 * with an advanced search that takes a filter model. The chat service instead scopes each query to
 * one private interlocutor or one room. Every method takes offset and limit for paging.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.Application.Search
{
    public interface IArticleSearchService
    {
        ISearchResult<Article> AdvancedSearchForArticles(ArticleSearchModel filters, int offset, int limit);
        ISearchResult<Article> SearchForArticles(string query, int offset, int limit);
    }

    public interface IAttachmentSearchService
    {
        ISearchResult<DomainModel.Files.File> AdvancedSearchForAttachments(AttachmentSearchModel filters, int offset, int limit);
        ISearchResult<DomainModel.Files.File> SearchForAttachments(string query, int offset, int limit);
    }

    public interface IChatSearchService
    {
        ISearchResult<DomainModel.Chat.PrivateMessage> SearchForPrivateMessages(int interlocutorId, string query, int offset, int limit);
        ISearchResult<DomainModel.Chat.RoomEvents.MessageEvent> SearchForRoomMessages(Guid roomId, string query, int offset, int limit);
    }

    /// <summary>
    /// Holds one page of results: Items is the page itself, and From and Limit describe its window.
    /// </summary>
    public interface ISearchResult<T>
    {
        int From { get; }
        System.Collections.Generic.IEnumerable<T> Items { get; }
        int Limit { get; }
        /// <summary>
        /// Total is a long, wider than the int From and Limit, and counts matches beyond the
        /// current page.
        /// </summary>
        long Total { get; }
    }

    public interface ITicketCommentSearchService
    {
        ISearchResult<DomainModel.TicketEvents.TicketCommentAddedEvent> AdvancedSearchForTicketComments(TicketCommentSearchModel filters, int offset, int limit);
        ISearchResult<DomainModel.TicketEvents.TicketCommentAddedEvent> SearchForTicketComments(string query, int offset, int limit);
    }

    public interface ITicketSearchService
    {
        ISearchResult<DomainModel.Tickets.Ticket> AdvancedSearchForTickets(TicketSearchModel filters, int offset, int limit);
        ISearchResult<DomainModel.Tickets.Ticket> SearchForTickets(string query, int offset, int limit);
    }
}
