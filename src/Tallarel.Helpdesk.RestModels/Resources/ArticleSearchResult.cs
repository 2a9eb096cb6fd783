/*
 * Search hit for an article: a string Id and an integer DisplayId, plus status, title, last update
 * time and the integer id of the last updating user.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class ArticleSearchResult
    {
        public string Id { get; set; }
        public int DisplayId { get; set; }
        public string Status { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string Title { get; set; }
        public int LastUpdateUserId { get; set; }
    }
}
