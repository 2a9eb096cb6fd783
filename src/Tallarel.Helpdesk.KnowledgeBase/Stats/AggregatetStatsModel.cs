/*
 * Holds article counts: a total plus per-category and per-status counts. The setters are internal,
 * so only code in this assembly fills them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats
{
    public class AggregatetStatsModel
    {
        [Required]
        public int Total { get; internal set; }
        [Required]
        public IDictionary<Guid, int> ByCategory { get; internal set; }
        [Required]
        public IDictionary<ArticleStatus, int> ByStatus { get; internal set; }
    }
}
