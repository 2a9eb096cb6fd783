/*
 * Plain settable container of localized strings. It holds the placeholder and event texts that
 * LanguageData also names, plus a title and content for a new introduction article and two content
 * parts for an old one. Nothing here fills the properties, so they stay null until a caller sets
 * them.
 */
namespace Tallarel.Helpdesk.InitialMigration.Language
{
    // Holds the localized texts used for default Knowledge Base articles.

    public class TextResources
    {
        public string DefaultCategory { get; set; }

        public string DeletedAttachment { get; set; }

        public string EditedTicketProperties { get; set; }

        public string NewIntroArticleContent { get; set; }

        public string NewIntroArticleTitle { get; set; }

        public string NoDescription { get; set; }

        public string NoName { get; set; }

        public string NoSubject { get; set; }

        public string NoTitle { get; set; }

        public string OldIntroArticleContent1 { get; set; }

        public string OldIntroArticleContent2 { get; set; }

        public string RemovedUser { get; set; }

        public string TicketDescription { get; set; }

        public string TicketFinishDate { get; set; }

        public string TicketMergedTo { get; set; }

        public string TicketStartDate { get; set; }
    }
}
