/*
 * Property bag for a category. Its links to an approval template, custom field form, folder and
 * label are nullable Guids, so each stays null when omitted.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewCategory
    {
        public Guid? ApprovalTemplateId { get; set; }
        public Guid? CustomFieldFormId { get; set; }
        public Guid? FolderId { get; set; }
        public Guid? LabelId { get; set; }
        /// <summary>
        /// Name is the only checked property; Required rejects a null, empty or whitespace-only
        /// Name during data annotation validation.
        /// </summary>
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }

        public bool RestrictedVisibilityForTickets { get; set; }
        public int[] TicketCategoryVisibleForGroupIds { get; set; }

        public bool RestrictedVisibilityForArticles { get; set; }
        public int[] ArticleCategoryVisibleForGroupIds { get; set; }
    }
}
